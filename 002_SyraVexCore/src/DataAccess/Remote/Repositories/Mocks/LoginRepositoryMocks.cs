/*
 * Accepts any user name and password and returns a fixed token of type Bearer without checking the
 * credentials.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class LoginRepositoryMocks : ILoginRepositoryRemote
	{
		public TokenModel Login(string userName, string password)
		{
			return new TokenModel
			{
				AccessToken = "eyJ0eXAiOiJK",
				TokenType = "Bearer"
			};
		}
	}
}
