using System;
using System.Collections.Generic;
using System.            Diagnostics; using Zalvarex.ControlCenter.Client.Components.IF;
using Zalvarex.ControlCenter.Client.IF;

namespace Zalvarex.ControlCenter.Client.Components
{
    /// <summary>
    /// Defines all methods of the Component Manager Singleton Class.
    /// </summary>
    public interface IComponentManager
    {
        /// <summary>
        /// Gets the Modules.
        /// </summary>
        IEnumerable<Lazy<IModule, ModuleMetaData>> Modules { get; }

        /// <summary>
        /// Gets the Components.
        /// </summary>
        IEnumerable<Lazy<IComponentInfo, ComponentMetaData>> Components { get; }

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
        IModule GetModule(ModuleID module);

        /// <summary>
        /// Gets the component.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        /// <exception cref="System.Collections.Generic.KeyNotFoundException"></exception>
        T GetComponent<T>();

        /// <summary>
        /// Returns file version information for the vendor assemblies reachable by reference from
        /// the implementing assembly, one entry per internal name, matching the company name
        /// without regard to case. A reference that cannot be loaded is reported to the user in a
        /// dialog rather than thrown, and it is left out of the result.
        /// </summary>
        ICollection<FileVersionInfo> GetAssemblyInfo();

        /// <summary>
        /// Composes the part.
        /// </summary>
        /// <param name="part">The component.</param>
        /// <exception cref="System.TypeLoadException">See inner exception.</exception>
        /// <exception cref="System.Reflection.ReflectionTypeLoadException">See inner exception.</exception>
        /// <exception cref="System.ComponentModel.Composition.CompositionException">See inner exception.</exception>
        void ComposePart(Object part);
    }
}
