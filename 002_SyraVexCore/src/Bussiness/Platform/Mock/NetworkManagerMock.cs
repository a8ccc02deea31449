/*
 * Implements INetworkManager by reporting a connection on every call, so the domain classes'
 * network checks always pass.
 */
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Platform.Mock
{
	public class NetworkManagerMock : INetworkManager
	{
		public NetworkManagerMock()
		{
		}

		public bool CheckNetworkConnection()
		{
			return true;
		}
	}
}
