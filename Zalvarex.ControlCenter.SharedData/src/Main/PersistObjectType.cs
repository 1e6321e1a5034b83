/*
 * Kinds of persisted object, stored in the table as their int value under OBJECT_TYPE.
 */
namespace Zalvarex.ControlCenter.SharedData.Main
{
    public enum PersistObjectType
    {
        DASHBOARD = 0,
    }
}
