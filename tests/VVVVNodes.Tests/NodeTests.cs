using System;
using System.IO;
using System.Xml.Linq;
using VVVV.Hosting;
using Xunit;

public class NodeTests
{
	static NodeHost Load(string folder, string patch = null)
	{
		var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder + "_VVVVNodes.dll");
		// With no patch, PatchHost builds an empty root patch.
		return new NodeHost(path, new PatchHost(patch == null ? null : XElement.Parse(patch)));
	}

	static void Frames(NodeHost node, params string[] linesAndOutputs)
	{
		// Arguments alternate: an input line, then the expected outputs of that frame.
		for (int i = 0; i < linesAndOutputs.Length; i += 2)
			Assert.Equal(linesAndOutputs[i + 1], string.Join(" | ", node.Frame(linesAndOutputs[i])));
	}

	[Fact]
	public void DragNSlide001DragsWithinMinMax()
	{
		Frames(Load("001"),
			"Id=7;Input=0.3;Default=1;Min=-10;Max=10", "Output: 1",
			"Set=1;Input=0.5", "Output: 1.2");
	}

	[Fact]
	public void DragNSlide001CoastsResetsClampsAndForgets()
	{
		// Expected trace: coasting continues the last step of 1 (1 to 2), Friction 0.5 halves it
		// to 0.5 (2.5), and the next step is capped by Max=2.6. Default -20 gives -10, the Min. Id
		// 1, absent for one frame, restarts at Default 5, while id 2 keeps -10.
		Frames(Load("001"),
			"Id=1,2;Input=0;Default=0;Min=-10;Max=10;Friction=0.5", "Output: 0, 0",
			"Set=1;Input=1", "Output: 1, 1",
			"Set=0", "Output: 2, 2",
			"", "Output: 2.5, 2.5",
			"Max=2.6", "Output: 2.6, 2.6",
			"Id=2;Reset=1;Default=-20;Max=10", "Output: -10",
			"Id=1,2;Reset=0;Default=5", "Output: 5, -10");
	}

	[Fact]
	public void Umbruch002PlacesLeftEdgesAndWrapsRows()
	{
		Frames(Load("002"), "Ëlement Width=1,1,1,1;TotalWidth=2", "Output: 0, 1, 2, 0 | YOutput: 0, 0, 0, 1");
	}

	[Fact]
	public void PatchStatistics003CountsNestedPatchesWithRootAndKeepsLastScan()
	{
		// The outer element counts as a Patch too, which gives Patch 2 beside the two IOBoxes.
		var node = Load("003", "<p systemname='Patch'><n systemname='IOBox'/><p systemname='Patch'><n systemname='IOBox'/></p></p>");
		Frames(node,
			"Do Scan=1", "Name: IOBox, Patch | Count: 2, 2 | Path: ",
			"Do Scan=0", "Name: IOBox, Patch | Count: 2, 2 | Path: ");
	}

	[Fact]
	public void FrameDifference004StartsNewAndReturningIdsAtZero()
	{
		// 5-3=2 and 4-3=1. Id 2 skips a frame and is 0 again on its return, while id 1 gives
		// 6-6=0.
		Frames(Load("004"),
			"Id=1,2;Input=3", "Output: 0, 0",
			"Input=5,4", "Output: 2, 1",
			"Id=1;Input=6", "Output: 1",
			"Id=1,2;Input=6,9", "Output: 0, 0");
	}

	[Fact]
	public void Umbruch005WrapsOnceTotalIsPassed()
	{
		// The single Width slice repeats against the four BinSize slices, so four outputs come
		// out.
		Frames(Load("005"), "Ëlement Width=0.4;TotalWidth=1;BinSize=1,1,1,1", "Output: 0.4, 0.8, 0, 0.4");
	}

	[Fact]
	public void Umbruch006CountsWrapsInYOutput()
	{
		Frames(Load("006"), "Ëlement Width=1,1,1;TotalWidth=2", "Output: 1, 2, 0 | YOutput: 0, 0, 1");
	}

	[Fact]
	public void Umbruch007WrapsToZero()
	{
		Frames(Load("007"), "Ëlement Width=1,1,1,1;TotalWidth=2.5", "Output: 1, 2, 0, 1");
	}

	[Fact]
	public void Umbruch008StartsEachFrameFromZero()
	{
		Frames(Load("008"),
			"Ëlement Width=1,1;TotalWidth=2.5", "Output: 1, 2",
			"", "Output: 1, 2");
	}

	[Fact]
	public void Umbruch009CountsWrapsInYOutput()
	{
		Frames(Load("009"), "Ëlement Width=1,1,1,1;TotalWidth=2.5", "Output: 1, 2, 0, 1 | YOutput: 0, 0, 1, 1");
	}

	[Fact]
	public void Umbruch010WrapsRows()
	{
		Frames(Load("010"), "Ëlement Width=1,1,1;TotalWidth=2", "Output: 1, 2, 0 | YOutput: 0, 0, 1");
	}

	[Fact]
	public void Umbruch011OutputsZeroPerSlice()
	{
		Frames(Load("011"), "Ëlement Width=1,1,1", "Output: 0, 0, 0");
	}

	[Fact]
	public void Umbruch012WrapsRows()
	{
		Frames(Load("012"), "Ëlement Width=1,1,1;TotalWidth=2.5", "Output: 1, 2, 0 | YOutput: 0, 0, 1");
	}

	[Fact]
	public void UmbruchEmptyInputGivesEmptyOutput()
	{
		// An empty Width spread makes SpreadMax 0, so "Output: " has no slices.
		foreach (var folder in new[] { "002", "005", "006", "007", "008", "009", "010", "011", "012" })
			Assert.Equal("Output: ", Load(folder).Frame("Ëlement Width=")[0]);
	}

	[Fact]
	public void DragSlideDict3013StoresAndGetsValues()
	{
		Frames(Load("013"), "Key=1,2;Value=0.5 1,2 3;GetKey=2",
			"KeyOut: 1, 2 | ValueOut: 0.5 1, 2 3 | GetKeyOut: 2 | GetValueOut: 2 3 | DictionaryCount: 2");
	}

	[Fact]
	public void DragSlideDict3013RemovesSkipsMissingKeysAndResetsNextFrame()
	{
		// Value "1 1" is one Vector2D slice shared by all three keys. GetKey 2 is skipped once key
		// 2 is removed. Reset=1 still shows the entries, and the dictionary is empty only on the
		// following frame.
		Frames(Load("013"),
			"Key=1,2,3;Value=1 1;RemoveKey=2;GetKey=2,3",
			"KeyOut: 1, 3 | ValueOut: 1 1, 1 1 | GetKeyOut: 3 | GetValueOut: 1 1 | DictionaryCount: 2",
			"Key=;RemoveKey=;GetKey=;Reset=1",
			"KeyOut: 1, 3 | ValueOut: 1 1, 1 1 | GetKeyOut:  | GetValueOut:  | DictionaryCount: 2",
			"Reset=0",
			"KeyOut:  | ValueOut:  | GetKeyOut:  | GetValueOut:  | DictionaryCount: 0");
	}

	[Fact]
	public void FrameDifference014DriftsAfterRelease()
	{
		// Each frame without new input adds a shrinking step: 1, then 0.99 after release.
		Frames(Load("014"),
			"Id=0;Input=0;Default=1", "Output: 1",
			"Set=1;Input=1", "Output: 2",
			"Set=0", "Output: 3",
			"", "Output: 3.99");
	}
}
