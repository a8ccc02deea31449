/*
 * Returns two fixed tutorials for any token type and token, each with a title and a Path, built
 * fresh on each call.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.DataAccess.Remote.Repositories.Mocks
{
	public class TutorialsRepositoryMocks : ITutorialsRepositoryRemote
	{
		public DataTutorialsModel FetchTutorials(string tokenType, string token)
		{
			DataTutorialsModel response = new DataTutorialsModel();

			TutorialsModel tutorial1 = new TutorialsModel
			{
				Id = "123",
				DateCreated = "May-23-2019",
				DateModified = null,
				Title = "Welcome",
				Path = "www.youtube.com/kjdwjckbkwdbc"
			};

			// This tutorial shares Id "123" with the first one, so the two differ only by title
			// and Path. Both have DateModified set to null.
			TutorialsModel tutorial2 = new TutorialsModel
			{
				Id = "123",
				DateCreated = "May-23-2019",
				DateModified = null,
				Title = "Tomorrow",
				Path = "www.youtube.com/kjsdbvkw"
			};

			IEnumerable<TutorialsModel> tutorialsList = new List<TutorialsModel> { tutorial1, tutorial2 };
			response.Tutorials = tutorialsList;
			return response;
		}
	}
}
