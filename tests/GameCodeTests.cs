/*
 * Runs game classes without a Play session: XML string helpers, screen scaling, the render queue
 * sorter, the mesh swap and MCP's score tables. The constructor resets the engine and points
 * persistent data at a fresh temp folder. Dispose resets again, restores the 960x640 screen and
 * deletes that folder, so each test starts from empty prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The game's parts that need no scene.
public class GameCodeTests : System.IDisposable
{
	/// <summary>
	/// A new GUID per instance gives each test its own folder.
	/// </summary>
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "game-code-" + System.Guid.NewGuid().ToString("N"));

	public GameCodeTests()
	{
		Engine.Reset();
		Application.persistentDataPath = m_Data;
	}

	public void Dispose()
	{
		Engine.Reset();
		// Tests change the screen size, and restoring 960x640 puts later tests back on the base
		// size.
		Screen.width = 960;
		Screen.height = 640;
		Directory.Delete(m_Data, true);
	}

	[Fact]
	public void VerySimpleXmlWritesIndentedNodesAndReadsValues()
	{
		// Depth 2 gives two leading tabs, and an end node at depth 0 is expected with one tab.
		Assert.Equal("\t\t<a>", VerySimpleXml.StartNode("a", 2));
		Assert.Equal("\t</a>", VerySimpleXml.EndNode("a", 0));
		// The value is found even when another node comes earlier on the same line.
		Assert.Equal("5", VerySimpleXml.NodeValue("\t<x>1</x><a>5</a>", "a"));
	}

	[Fact]
	public void ScaleFitsTheBaseSizeToTheScreen()
	{
		Screen.width = 1024;
		Screen.height = 768;
		// A 1024x768 screen against a 960x640 base is expected to give 1.125, and a screen equal
		// to the default base gives 1.
		Assert.Equal(1.125f, CrossPlatformUtils.getScaleVal(960, 640), 3);
		Screen.width = 960;
		Screen.height = 640;
		Assert.Equal(1f, CrossPlatformUtils.getScaleVal(), 3);
	}

	[Fact]
	public void RenderQueueSorterSetsItsMaterialsQueuesAndRemovesItself()
	{
		Material material = new Material();
		GameObject go = null;
		RenderQueueSorter sorter = null;
		Engine.Build(() =>
		{
			go = new GameObject("Sorter");
			sorter = go.AddComponent<RenderQueueSorter>();
			sorter.queueGroups = new RenderQueueSorter.QueueGroup[] { new RenderQueueSorter.QueueGroup() };
			sorter.queueGroups[0].queue = 3100;
			// The null entry must be skipped without failing, while the real material gets queue
			// 3100.
			sorter.queueGroups[0].materials = new Material[] { null, material };
		});
		Engine.Frame();
		Assert.Equal(3100, material.renderQueue);
		// Unity's overloaded equality makes a destroyed component compare equal to null. This
		// shows the sorter removed itself after one frame while its GameObject remains.
		Assert.True(sorter == null);
		Assert.True(go != null);
	}

	[Fact]
	public void MeshSwapSpawnsTheHighPolyPrefabOnThisPhone()
	{
		GameObject high = new GameObject("High");
		GameObject low = new GameObject("Low");
		Engine.MakeAsset(high);
		Engine.MakeAsset(low);
		Engine.Build(() =>
		{
			MeshSwapExample swap = new GameObject("Swap").AddComponent<MeshSwapExample>();
			swap.transform.position = new Vector3(5, 6, 7);
			swap.highPolyObject = high;
			swap.lowPolyObject = low;
		});
		// Only the high-poly prefab is instantiated, and at the swap's own position.
		GameObject spawned = GameObject.Find("High(Clone)");
		Assert.NotNull(spawned);
		Assert.Equal(new Vector3(5, 6, 7), spawned.transform.position);
		Assert.Null(GameObject.Find("Low(Clone)"));
	}

	[Fact]
	public void ScoreTablesAreKeptInPlayerPrefs()
	{
		MCP mcp = new GameObject("_MCP").AddComponent<MCP>();
		// Before anything is saved, the tables read seeded defaults: 10001 at the top of running
		// and 1001 fifth in fencing.
		Assert.Equal(10001, mcp.GetHighScoreValue(MCP.eEvents.RUNNING, 0));
		Assert.Equal(1001, mcp.GetHighScoreValue(MCP.eEvents.FENCING, 4));

		mcp.SetLatestScoreValue(MCP.eEvents.SOCCER, 700);
		// The latest score keeps the last value, 300, while the highest ever keeps 700.
		mcp.SetLatestScoreValue(MCP.eEvents.SOCCER, 300);
		mcp.SetHighScoreValue(MCP.eEvents.BOXING, 2, 4242);

		Application.persistentDataPath = m_Data;
		Assert.Equal(300, mcp.GetLatestScoreValue(MCP.eEvents.SOCCER));
		Assert.Equal(700, mcp.GetHighestScoreEver(MCP.eEvents.SOCCER));
		Assert.Equal(700, PlayerPrefs.GetInt("soccerScoreHighest"));
		Assert.Equal(4242, PlayerPrefs.GetInt("boxingScore2"));
		// An out-of-range event gives -1 instead of throwing.
		Assert.Equal(-1, mcp.GetHighScoreValue(MCP.eEvents.NUM_EVENTS, 0));
	}
}
