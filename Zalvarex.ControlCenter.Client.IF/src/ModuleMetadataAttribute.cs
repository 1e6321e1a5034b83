using System;
using System.ComponentModel.Composition;
using Zalvarex.ControlCenter.Client.Model;

namespace Zalvarex.ControlCenter.Client.IF
{
    /// <summary>
    /// The meta data attribute storing the module ID. 
    /// </summary>
    [MetadataAttribute]
    public class ModuleMetadataAttribute : Attribute
    {
        /// <summary>
        /// Gets the module.
        /// </summary>
        /// <value>The module ID.</value>
        public ModuleID Module
        {
            // MEF matches this property to ModuleMetaData.Module by name and type, so renaming
            // either one breaks the metadata view that modules are imported with.
            get;
            // The private setter fixes the module ID when the attribute is built, so exported
            // metadata cannot change afterwards.
            private set;
        }

        /// <summary>
        /// Creates an instance of the ModuleMetadataAttribute.
        /// </summary>
        /// <param name="module">The module ID.</param>
        public ModuleMetadataAttribute(ModuleID module)
        {
            // The value is stored unchecked, so an undefined ModuleID such as 0 is accepted.
            Module = module;
        }
    }

    /// <summary>
    /// Describes the metadata for the modules.
    /// </summary>
    public interface ModuleMetaData
    {
        /// <summary>
        /// Gets the module ID.
        /// </summary>
        /// <value>The module.</value>
        ModuleID Module { get;}
    }
}
