/*
 * Supplies two fixed messages for any token type and token, building them fresh on each call.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class MessagesRepositoryMocks : IMessageRepositoryRemote
	{
		public DataMessageModel FetchMessages(string tokenType, string token)
		{
			DataMessageModel response = new DataMessageModel();

			MessageModel message1 = new MessageModel
			{
				Id = "123",
				DateCreated = "May-23-2019",
				DateModified = null,
				Title = "Welcome",
				Body = "Welcome to your app"
			};

			// This message reuses Id "123" from the first one, so a lookup by Id cannot tell the
			// two apart. They differ only in title and body.
			MessageModel message2 = new MessageModel
			{
				Id = "123",
				DateCreated = "May-23-2019",
				DateModified = null,
				Title = "Tomorrow",
				Body = "New flower!"
			};

			IEnumerable<MessageModel> messagesList = new List<MessageModel> { message1, message2 };
			response.Messages = messagesList;
			return response;
		}
	}
}
