/*
 * Declares an internal class named FinderDeviceDataStruct that has no members.
 */
namespace QClientS
{
    class FinderDeviceDataStruct
    {
    }
}
