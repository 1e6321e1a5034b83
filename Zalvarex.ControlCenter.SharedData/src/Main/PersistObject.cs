/*
 * Stores a persisted object's data as boxed values in a string-keyed table, and offers typed
 * properties that read fixed keys from PersistObjectProperties. Only the type constructor fills an
 * entry itself, so the caller must put time and identifier entries into PropertyTable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Zalvarex.ControlCenter.SharedData.Main;

namespace Zalvarex.ControlCenter.SharedData.Main
{
    /// <summary>
    /// Lets a data contract serializer accept a List&lt;int&gt; stored as one of the table's object
    /// values.
    /// </summary>
    [KnownType(typeof(List<int>))]
    public class PersistObject
    {
        #region members
        private Dictionary<string, Object> _propTable = new Dictionary<string, Object>();
        #endregion

        #region Constructors
        public PersistObject()
        {
        }
        public PersistObject(PersistObjectType objectType)
        {
            PropertyTable[PersistObjectProperties.OBJECT_TYPE] = (int)objectType;
        }
        #endregion

        #region Properties
        public Dictionary<string, Object> PropertyTable
        {
            get { return _propTable; }
            set { _propTable = value; }
        }

        public int Identifier
        {
            get
            {


                if (!_propTable.ContainsKey(PersistObjectProperties.IDENTIFIER))
                {
                    // -1 marks an object whose identifier has not been set yet.
                    return -1;
                }
                else
                {
                    return (int)_propTable[PersistObjectProperties.IDENTIFIER];
                }
            }
        }

        public string Name
        {
            get
            {
                // A missing NAME key throws, and a value that is not a string reads as empty.
                var retVal = PropertyTable[PersistObjectProperties.NAME] as string;
                return retVal != null ? retVal : string.Empty;
            }
            set { PropertyTable[PersistObjectProperties.NAME] = value; }
        }

        public DateTime CreatedTime
        {
            get { return (DateTime)PropertyTable[PersistObjectProperties.CREATED_TIME]; }
        }

        public DateTime ModifiedTime
        {
            get { return (DateTime)PropertyTable[PersistObjectProperties.MODIFIED_TIME]; }
        }

        public PersistObjectType ObjectType
        {
            // The value is stored as a boxed int, which unboxes into this int-based enum; after
            // the parameterless constructor the key is absent and this throws.
            get { return (PersistObjectType)PropertyTable[PersistObjectProperties.OBJECT_TYPE]; }
        }

        #endregion
    }
}
