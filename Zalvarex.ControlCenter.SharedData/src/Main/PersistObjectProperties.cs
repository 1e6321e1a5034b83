/*
 * Names the keys of PersistObject.PropertyTable. PersistObject has typed accessors for some keys,
 * while XML, PARENT_GROUP, CREATED_BY and MODIFIED_BY can only be reached through the table
 * itself.
 */
namespace Zalvarex.ControlCenter.SharedData.Main
{
    public class PersistObjectProperties
    {
        public const string OBJECT_TYPE = "ObjectType";
        public const string CREATED_BY = "CreatedBy";
        public const string CREATED_TIME = "CreatedTime";
        public const string MODIFIED_BY = "ModifiedBy";
        public const string MODIFIED_TIME = "ModifiedTime";
        public const string IDENTIFIER = "Identifier";
        public const string NAME = "Name";
        public const string XML = "Xml";
        public const string PARENT_GROUP = "ParentGroup";
    }
}
