/*
 * Declares a class with a parameterless constructor and seven static methods named after group
 * kinds. Every body is empty, so calling any of them has no effect.
 */
using Zalvarex.ControlCenter.Client.Model.ObjectQueryServiceReference;

namespace Zalvarex.ControlCenter.Client.NodeTree
{
    
    public class FilterControlQuery
    {
        public FilterControlQuery()
        { 
        }

        public static void getLocations()
        {
        }

        public static void getAuthenticationGroups()
        {
        }

        public static void getCustomGroups()
        {
        }

        public static void getProtocolGroups()
        {
        }

        public static void getFunctionGroups()
        {
        }

        public static void getCostCenters()
        {
        }

        public static void getDepartments()
        {
        }
    }
}
