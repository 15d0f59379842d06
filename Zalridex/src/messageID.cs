/*
 * Defines message identifiers whose integer values count up from zero in declaration order.
 */
namespace Zalridex
{
    public enum messageID
    {
        /// <summary>
        /// Later members follow by one, so ID_LOAD_GADGET_REQUEST is 2; inserting or reordering
        /// members shifts every later value.
        /// </summary>
        ID_ACTIVATE_GADGET_RESPONSE = 0,
        ID_REGISTER_GADGET_RESPONSE,
        ID_LOAD_GADGET_REQUEST,
        ID_GET_COMPATIBLE_GADGET_LIST_RESPONSE,
        ID_SEND_DATA_GADGET_RESPONSE,
        ID_LOAD_DATA_REQUEST,
        ID_LOAD_DATA_STREAM_REQUEST,
        ID_SEND_NOTIFICATION_TO_GADGET_REQUEST,
        ID_SEND_NOTIFICATION_TO_CORE_RESPONSE,
        ID_CONNECTION_TERMINATED,
        ID_CONNECTION_NOT_INITIALIZED,
        ID_JSON_PARSE_ERROR,
        ID_JSON_DUMPS_ERROR,
        ID_OUT_PUT_LOG,
        ID_LOAD_GADGET
    };
}
