using System;

namespace upico.Code
{
	/// <summary>
	/// Files that go to the site in one request, with the session hash
	/// </summary>
	public class UploadTask
	{
		public UploadTask(String[] files, String hash)
		{
			Files = files;
			Hash = hash;
		}

		public String[] Files { get; private set; }
		public String Hash { get; private set; }
	}
}
