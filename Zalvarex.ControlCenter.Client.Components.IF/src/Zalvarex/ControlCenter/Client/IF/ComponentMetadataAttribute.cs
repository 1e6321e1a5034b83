/*
 * MEF metadata attribute: on an export it records the ComponentType under Type, the property name
 * ComponentMetaData reads.
 */
using Zalvarex.ControlCenter.Client.Components.IF;
using System;
using System.ComponentModel.Composition;

namespace Zalvarex.ControlCenter.Client.IF
{
    [MetadataAttribute]
    public class ComponentMetadataAttribute:Attribute
    {
        public ComponentType Type { private set; get; }

        public ComponentMetadataAttribute(ComponentType type)
        {
            Type = type;
        }
    }
}
