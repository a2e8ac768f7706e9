/*
 * Holds the game's four level containers, building the three web ones on the device network, and
 * plugs them into the IMemberData save cycle. Only the main and global containers are written and
 * read, in the same order in both methods, while resetGame clears all four.
 */
using TelteRen.Level.MainLevels;
using TelteRen.Level.WebLevels;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
namespace TelteRen.Level
{
	public class AManagerLevels : IMemberData
	{
		public readonly IContainerLevels mainLevels;
		public readonly IContainerLevels webGlobal;
		public readonly IContainerLevels webSandbox;
		public readonly IContainerLevels webLevelEditor;
		public AManagerLevels(ADevices devices)
		{
			this.mainLevels = new AMainContainer();
			this.webGlobal = new AWebContainer_global(devices.network);
			this.webSandbox = new AWebContainer_sandbox(devices.network);
			this.webLevelEditor = new AWebContainer_levelEditor(devices.network);
		}
		protected override bool onSaveData(IStream stream)
		{
			bool result = base.onSaveData(stream);
			// onRestoreData reads in this same order, so the two methods must stay in step.
			this.mainLevels.saveData(stream);
			this.webGlobal.saveData(stream);
			return result;
		}
		protected override bool onRestoreData(IStream stream)
		{
			bool result = base.onRestoreData(stream);
			this.mainLevels.restoreData(stream);
			this.webGlobal.restoreData(stream);
			return result;
		}
		public void resetGame()
		{
			this.mainLevels.resetGame();
			this.webGlobal.resetGame();
			this.webSandbox.resetGame();
			this.webLevelEditor.resetGame();
		}
	}
}
