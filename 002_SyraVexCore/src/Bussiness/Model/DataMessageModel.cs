/*
 * Wrapper for the message list returned by MessageDomain.Fetch.
 */
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Model
{
    public class DataMessageModel
    {
        public IEnumerable<MessageModel> Messages { get; set; }
    }
}
