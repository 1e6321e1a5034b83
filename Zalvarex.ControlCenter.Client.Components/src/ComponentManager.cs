/*
 * Provides one shared object that finds plug-in modules and component factories through MEF and,
 * when the application is network-deployed through ClickOnce, downloads the on-demand file group
 * that holds them first. The private constructor builds a composition container over the
 * assembly's folder and composes the object itself, which fills the Modules and Components
 * imports. GetModule and GetComponent both call DownloadGroup before resolving anything.
 * DownloadGroup refreshes the directory catalog after each download, and the recomposable imports
 * then pick up the new parts. GetAssemblyInfo is separate from composition and walks assembly
 * references to collect file version details.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.IF;
using Zalvarex.ControlCenter.Client.Widgets.Memo.IF;
using Zalvarex.ControlCenter.Client.Widgets.Space.IF;
using Zalvarex.ControlCenter.Client.Components.Properties;
using Zalvarex.ControlCenter.Services.Logger;
using System.Deployment.Application;

namespace Zalvarex.ControlCenter.Client.Components
{
    /// <summary>
    /// This Class is the ComponentManager Singleton Class.
    /// </summary>
    public class ComponentManager : IComponentManager
    {
        #region Private Fields

        /// <summary>
        /// Maps each supported factory interface type to the name of the deployment file group that
        /// holds its implementation. GetComponent rejects any type that is not a key here.
        /// </summary>
        private ConcurrentDictionary<Type, string> _componentCatalog;
        /// <summary>
        /// Used as a set of groups downloaded during this session: key and value are the same name.
        /// A group is added only after its download succeeds.
        /// </summary>
        private ConcurrentDictionary<string, string> _loadedFileGroups;
        private CompositionContainer _container;
        /// <summary>
        /// Kept in its own field so that DownloadGroup can call Refresh on it after new files
        /// arrive in the folder.
        /// </summary>
        private DirectoryCatalog _directoryCatalog;
        /// <summary>
        /// Set on the first read of Instance and returned unchanged on every later read.
        /// </summary>
        private static IComponentManager instance;

        #endregion //Private Fields

        #region Public Properties
        /// <summary>
        /// Gets the Modules.
        /// </summary>
        [ImportMany("Module", AllowRecomposition = true)]
        public IEnumerable<Lazy<IModule, ModuleMetaData>> Modules { get; private set; }

        /// <summary>
        /// Gets the Components.
        /// </summary>
        [ImportMany("ComponentInfo", AllowRecomposition = true)]
        public IEnumerable<Lazy<IComponentInfo, ComponentMetaData>> Components { get; private set; } 
        #endregion //Public Properties

        #region Contructor
        /// <summary>
        /// Initializes the <see cref="ComponentManager" /> class.
        /// </summary>
        static ComponentManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentManager" /> class.
        /// </summary>
        private ComponentManager()
        {
            _componentCatalog = new ConcurrentDictionary<Type, string>();
            _loadedFileGroups = new ConcurrentDictionary<string, string>();
            
            // The folder of this assembly is the one scanned for plug-in assemblies, so downloaded
            // file groups must land in that same folder to be found.
            var assembly = Assembly.GetExecutingAssembly();
            Logger.Instance.Information(Priority.Low, string.Format("Entry Assembly: {0}", assembly.FullName));

            var directory = Path.GetDirectoryName(assembly.Location);
            Logger.Instance.Information(Priority.Low, string.Format("Directory Catalog: {0}", directory));

            _directoryCatalog = new DirectoryCatalog(directory);
            AggregateCatalog aggregateCatalog = new AggregateCatalog();
            aggregateCatalog.Catalogs.Add(_directoryCatalog);
            aggregateCatalog.Catalogs.Add(new AssemblyCatalog(assembly));

            // Every export lookup and composition in this class goes through this container, which
            // covers both the scanned folder and this assembly.
            _container = new CompositionContainer(aggregateCatalog);

            //Add all Component Types
            _componentCatalog.TryAdd(typeof(IComponentFactory<IWidgetConfiguration>), ComponentType.DataWidget.ToString());
            // The enum name is used as the file group name, so DataWidget, Memo and Space must
            // match the group names in the deployment manifest.
            _componentCatalog.TryAdd(typeof(IComponentFactory<IMemo>), ComponentType.Memo.ToString());
            // On a new dictionary each TryAdd succeeds, so exactly these three factory types are
            // supported.
            _componentCatalog.TryAdd(typeof(IComponentFactory<ISpace>), ComponentType.Space.ToString());

            //Inject all the modules in the passed in component into this 
            ComposePart(this);
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns></returns>
        public static IComponentManager Instance
        {
            get
            {
                // If the constructor throws, the field stays null and the next read tries to build
                // the instance again.
                if (instance == null)
                {
                    instance = new ComponentManager();
                }

                return instance;
            }
        }
        #endregion //Contructor

        #region Public Methods
        /// <summary>
        /// Gets the module.
        /// </summary>
        /// <param name="module">The module id.</param>
        /// <returns></returns>
        /// <exception cref="System.TypeLoadException"></exception>
        /// <exception cref="System.TypeInitializationException"></exception>
        /// <exception cref="System.MissingMethodException"></exception>
        /// <exception cref="System.MemberAccessException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        /// <exception cref="System.InvalidProgramException"></exception>
        /// <exception cref="IF.ComponentManagerInitializationException"></exception>
        public IModule GetModule(ModuleID module)
        {
            try
            {
                Logger.Instance.Information(Priority.Low, string.Format("GetModule({0})", module.ToString()));
                // The group name is the ModuleID's string form, so module X needs a file group
                // named "X". The download and catalog refresh must finish before the query below,
                // or Modules would not yet contain the new module.
                DownloadGroup(module.ToString());

                // First throws InvalidOperationException when no export has matching metadata.
                // Reading Value creates the module instance on first use, and the Lazy keeps it
                // for later calls.
                return Modules.Where(v => v.Metadata.Module.Equals(module)).First().Value;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                // The exception is logged here and then passed up to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Composes the part.
        /// </summary>
        /// <param name="part">The component.</param>
        /// <exception cref="System.TypeLoadException">See inner exception.</exception>
        /// <exception cref="System.Reflection.ReflectionTypeLoadException">See inner exception.</exception>
        /// <exception cref="System.ComponentModel.Composition.CompositionException">See inner exception.</exception>
        public void ComposePart(Object part)
        {
            try
            {
                // A null part still composes an empty batch and does not fail.
                var batch = new CompositionBatch();

                if (part != null)
                {
                    batch.AddPart(part);
                }

                // Composing satisfies the part's imports, including the recomposable ImportMany
                // properties, and adds any exports the part has to the container.
                _container.Compose(batch);
                Logger.Instance.Information(Priority.Low, "Composition succeeded.");
            }
            catch (ReflectionTypeLoadException rtlex)
            {
                // Each catch below logs the exception the same way and rethrows it.
                Logger.Instance.Exception(rtlex);
                throw rtlex;
            }
            catch (TypeLoadException tlex)
            {
                Logger.Instance.Exception(tlex);
                throw tlex;
            }
            catch (CompositionException cex)
            {
                Logger.Instance.Exception(cex);
                throw cex;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the component.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"></exception>
        public T GetComponent<T>()
        {
            try
            {
                string groupName;
                // For example, GetComponent<IComponentFactory<IMemo>>() finds the group "Memo",
                // downloads it if needed, then asks the container for its single export.
                if (_componentCatalog.TryGetValue(typeof(T), out groupName))
                {
                    Logger.Instance.Information(Priority.Low, string.Format("GetComponent<{0}>", typeof(T).ToString()));

                    DownloadGroup(groupName);

                    // MEF's GetExportedValue throws when there is no matching export, and also
                    // when there is more than one.
                    return _container.GetExportedValue<T>();
                }
                else
                {
                    Logger.Instance.Error(string.Format("Component {0} not supported.", typeof(T).ToString()));
                    // This exception is also caught by the catch below, so it is logged twice:
                    // once as an error and once as an exception.
                    throw new KeyNotFoundException(string.Format("Component {0} not supported.", typeof(T).ToString()));
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns version details for referenced assemblies whose company attribute passes the
        /// filter in getRTAssemblyInfo, found recursively. The executing assembly itself is not
        /// added, only what it references.
        /// </summary>
        public ICollection<FileVersionInfo> GetAssemblyInfo()
        {
            IDictionary<string, FileVersionInfo> assemblyInfo = new Dictionary<string, FileVersionInfo>();
            Assembly executingAssembly = Assembly.GetExecutingAssembly();

            if (executingAssembly == null)
                executingAssembly = Assembly.GetCallingAssembly();

            if (executingAssembly != null)
            {
                FileVersionInfo fileVerionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(executingAssembly.Location);
                getRTAssemblyInfo(executingAssembly, ref assemblyInfo);
            }

            // Keyed by InternalName, so each matching assembly appears once whatever its path
            // through the references.
            return assemblyInfo.Values;
        }

        /// <summary>
        /// Does a depth-first walk over the reference graph. The ContainsKey check stops it from
        /// visiting an assembly twice, which also ends cycles. It only goes deeper into assemblies
        /// that pass the company filter.
        /// </summary>
        private void getRTAssemblyInfo(Assembly assembly, ref IDictionary<string, FileVersionInfo> assembyInfo)
        {
            AssemblyName[] referncedAssemblyNames = assembly.GetReferencedAssemblies();
            Assembly referencedAssembly;
            FileVersionInfo fileVerionInfo;

            foreach (AssemblyName referencedAssemblyName in referncedAssemblyNames)
            {
                try
                {
                    // Loads each reference by full name into the current domain so that its file
                    // location can be read.
                    referencedAssembly = Assembly.Load(referencedAssemblyName.FullName);
                    fileVerionInfo = FileVersionInfo.GetVersionInfo(referencedAssembly.Location);
                    // Upper-casing makes the company match case-insensitive, and the null check
                    // skips assemblies that have no company attribute.
                    if (fileVerionInfo.CompanyName != null && fileVerionInfo.CompanyName.ToUpper().Contains("ZALVAREX") &&
                        !assembyInfo.ContainsKey(fileVerionInfo.InternalName))
                    {
                        assembyInfo.Add(fileVerionInfo.InternalName, fileVerionInfo);
                        getRTAssemblyInfo(referencedAssembly, ref assembyInfo);
                    }
                }
                catch (Exception)
                {
                    // A failure for one reference shows a modal error box for that reference. The
                    // loop then goes on with the next one, so the returned collection may be
                    // partial.
                    MessageBox.Show(String.Format(Resources.ErrCannotLoadModule, referencedAssemblyName), Resources.TitleGetAssemblyInfo, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                }
            }
        }
        #endregion //Public Methods

        #region Private Methods
        /// <summary>
        /// Download the specified file group if it is not in the Loaded Groups collection.
        /// </summary>
        /// <param name="fileGroup">The file group.</param>
        /// <exception cref="System.Deployment.Application.DeploymentException">See inner exception for details.</exception>
        /// <exception cref="System.TypeLoadException">See inner exception for details.</exception>
        /// <exception cref="System.ComponentModel.Composition.CompositionException">See inner exception for details.</exception>
        private void DownloadGroup(string fileGroup)
        {
            Logger.Instance.Information(Priority.Low, string.Format("IsNetworkDeployed = {0}", ApplicationDeployment.IsNetworkDeployed.ToString()));
            //We don't download FileGroups for local builds
            if (!ApplicationDeployment.IsNetworkDeployed)
                return;

            // Groups downloaded earlier in this session are skipped without asking the deployment
            // again. Groups that were already present are never recorded, so the deployment is
            // asked about them on each call.
            if (_loadedFileGroups.Keys.Contains(fileGroup))
                return;

            try
            {
                var deployment = ApplicationDeployment.CurrentDeployment;
                if (!deployment.IsFileGroupDownloaded(fileGroup))
                {
                    Logger.Instance.Information(Priority.Low, string.Format("Filegroup download started: {0}", fileGroup));
                    // The download runs synchronously, and the calling thread waits until the
                    // files are on disk.
                    deployment.DownloadFileGroup(fileGroup);
                    Logger.Instance.Information(Priority.Low, string.Format("Filegroup download succeeded: {0}", fileGroup));
                    // Recorded only after the download succeeds, so a failed group is tried again
                    // on the next call.
                    _loadedFileGroups[fileGroup] = fileGroup;
                    //Refresh the directory catalog so MEF known of the new assemblies
                    Logger.Instance.Information(Priority.Low, "Refreshing directory catalog...");
                    // Rescanning the folder changes the catalog, and MEF then recomposes the
                    // AllowRecomposition imports, so Modules and Components include the new parts
                    // before GetModule or GetComponent queries them.
                    _directoryCatalog.Refresh();
                }
            }
            catch (DeploymentException dex)
            {
                // As in ComposePart, each catch logs the exception and rethrows it to the caller.
                Logger.Instance.Exception(dex);
                throw dex;
            }
            catch (ReflectionTypeLoadException rtlex)
            {
                Logger.Instance.Exception(rtlex);
                throw rtlex;
            }
            catch (TypeLoadException tlex)
            {
                Logger.Instance.Exception(tlex);
                throw tlex;
            }
            catch (CompositionException cex)
            {
                Logger.Instance.Exception(cex);
                throw cex;
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                throw ex;
            }
        }

        #endregion //Private Methods
    }
}
