/*
 * Each test writes a distance table to a temporary file, runs it through the form's reader, the
 * clustering and the list writer, and returns or compares the written list lines.
 */
namespace ClusterAnalysisDist.Tests {
	using System.IO;
	using System.Linq;
	using Xunit;

	/// <summary>
	/// Each method through the form's reading, Module1's clustering and the list writing.
	/// </summary>
	public class ClusterTests
	{
		static string[] Run(string text, Module1.Linkage lk)
		{
			// Both temporary files are removed in the finally block even when reading, clustering
			// or writing throws.
			string fin = Path.GetTempFileName(), fout = Path.GetTempFileName();
			try {
				File.WriteAllText(fin, text);
				using (MyForm f = new MyForm()) {
					Module1.Clustering(f.ReadDist(fin), lk);
					f.WriteList(fout);
				}
				return File.ReadAllLines(fout);
			} finally {
				File.Delete(fin);
				File.Delete(fout);
			}
		}

		[Theory]
		[InlineData(Module1.Linkage.Nearest, "1.0000", "3.0000", "6.0000")]
		[InlineData(Module1.Linkage.Mean, "1.0000", "3.5000", "8.3333")]
		[InlineData(Module1.Linkage.Furthest, "1.0000", "4.0000", "10.0000")]
		public void ListOfEachMethod(Module1.Linkage lk, string d4, string d5, string d6)
		{
			string text = "A, 0, 1, 4, 10\nB, 1, 0, 3, 9\n\nC  4  3  0  6\nD/10/9/6/0\n";
			// A and B merge at 1 into cluster 4; with Mean, 4 to C is (4+3)/2=3.5, and cluster 5
			// to D is (1*6+2*9.5)/3=8.3333.
			Assert.Equal(new[] { "0\tA", "1\tB", "2\tC", "3\tD",
				"4\t0\t1\t" + d4, "5\t2\t4\t" + d5, "6\t3\t5\t" + d6 }, Run(text, lk));
		}

		[Fact]
		public void TiesTakeLowestLowerThenLowestHigherID()
		{
			string text = "P 0 2 2 2\nQ 2 0 2 2\nR 2 2 0 2\nS 2 2 2 0\n";
			// All distances are equal, so 0 and 1 merge first, then 2 and 3, then 4 and 5; Skip(4)
			// drops the four object lines.
			Assert.Equal(new[] { "4\t0\t1\t2.0000", "5\t2\t3\t2.0000", "6\t4\t5\t2.0000" },
				Run(text, Module1.Linkage.Nearest).Skip(4));
		}
	}
}
