/*
 * A named image folder path, with a flag for whether it is shown in lists.
 */
namespace ProcessPac.ObjectLogic
{
	public class PpVcImageFileDirectory
	{
		public bool ShowInList;
		public string Name = "";
		public string Path = "";

		public PpVcImageFileDirectory()
		{
		}

		public PpVcImageFileDirectory(string Name, string Path, bool ShowInList)
		{
			this.Name = Name;
			this.Path = Path;
			this.ShowInList = ShowInList;
		}
	}
}
