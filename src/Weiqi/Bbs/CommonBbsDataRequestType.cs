/*
 * Numbers the Bbs data request kinds: no-op, topic and item operations, item copy, free space.
 */
namespace Weiqi.Bbs
{
    public enum CommonBbsDataRequestType : sbyte
    {
        NOOP = 0,
        CREATE_TOPIC = 1,
        DEL_TOPIC = 2,
        ADD_ITEM = 3,
        DEL_ITEM = 4,
        GET_ITEM = 5,
        GET_ALL_TOPIC = 6,
        GET_ITEM_INDEX_IN_TOPIC = 7,
        COPY_ITEM = 8,
        FREE_SPACE = 9
    }
}
