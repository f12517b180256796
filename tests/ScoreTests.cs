/*
 * The high-score table that AppMain keeps in /Documents/score.txt (the launcher stubs/psm makes
 * the folder).
 */
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace GameBoyEngine.Tests
{
	public class ScoreTests
	{
		const string saved = "/Documents/score.txt";
		/// <summary>
		/// Nine scores in ascending order; each test copies them with Clone because saveScore and
		/// loadSavedData change AppMain.scores in place.
		/// </summary>
		static readonly long[] defaults = { 10, 80, 100, 400, 600, 1200, 1800, 2600, 4500 };

		[Fact]
		public void saveScoreKeepsTheBestNineAndWritesThem ()
		{
			AppMain.scores = (long[])defaults.Clone ();
			File.Delete (saved);

			// 10 only ties the lowest score, so it gives -1 and no file is written.
			Assert.Equal (-1, AppMain.saveScore (10, AppMain.scores));
			Assert.False (File.Exists (saved));

			// 150 drops 10 and lands at index 2 after 80 and 100 shift down; 9999 then drops 80
			// and goes last, at index 8.
			Assert.Equal (2, AppMain.saveScore (150, AppMain.scores));
			Assert.Equal (8, AppMain.saveScore (9999, AppMain.scores));
			long[] expected = { 100, 150, 400, 600, 1200, 1800, 2600, 4500, 9999 };
			Assert.Equal (expected, AppMain.scores);
			// The file is a MAGIC! line, the nine scores lowest first, then another MAGIC! line.
			Assert.Equal (new[] { "MAGIC!" }.Concat (expected.Select (s => "" + s)).Concat (new[] { "MAGIC!" }), File.ReadAllLines (saved));
		}

		[Fact]
		public void loadSavedDataReadsAGoodFileAndRewritesABadOne ()
		{
			AppMain.scores = (long[])defaults.Clone ();
			File.WriteAllLines (saved, new[] { "MAGIC!", "1", "2", "3", "4", "5", "6", "7", "8", "9", "MAGIC!" });
			AppMain.loadSavedData ();
			Assert.Equal (new long[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, AppMain.scores);

			AppMain.scores = (long[])defaults.Clone ();
			// Without the MAGIC! lines the file is rejected: scores keep their values and the file
			// is rewritten from them.
			File.WriteAllLines (saved, new[] { "x", "1", "2", "3", "4", "5", "6", "7", "8", "9", "x" });
			AppMain.loadSavedData ();
			Assert.Equal (defaults, AppMain.scores);
			Assert.Equal (new[] { "MAGIC!", "10", "80", "100", "400", "600", "1200", "1800", "2600", "4500", "MAGIC!" }, File.ReadAllLines (saved));
		}
	}
}
