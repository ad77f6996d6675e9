namespace ClusterAnalysisDist {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// The clustering buttons of MyForm.
	/// </summary>
	public partial class MyForm
	{
		private void buttonNearest_Click(object sender, EventArgs e)
		{
			RunCluster(Module1.Linkage.Nearest, buttonNearest.Text);
		}

		private void buttonMean_Click(object sender, EventArgs e)
		{
			RunCluster(Module1.Linkage.Mean, buttonMean.Text);
		}

		private void buttonFurthest_Click(object sender, EventArgs e)
		{
			RunCluster(Module1.Linkage.Furthest, buttonFurthest.Text);
		}

		/// <summary>
		/// Reads the distances, clusters them, saves the cluster list and offers the chart.
		/// </summary>
		/// <param name="lk">Linkage.</param>
		/// <param name="TitleStr">The title of chart.</param>
		private void RunCluster(Module1.Linkage lk, string TitleStr)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.Cancel) return;
			Module1.Clustering(ReadDist(openFileDialog1.FileName), lk);
			if (saveFileDialog1.ShowDialog() != DialogResult.Cancel) {
				WriteList(saveFileDialog1.FileName);
			}
			DrawTree(TitleStr);
		}

		/// <summary>
		/// Reads a file of distances: per non-blank line, a label and its distances to every object.
		/// Sets LabelObj and Module1.nImg.
		/// </summary>
		/// <param name="fn">File name.</param>
		/// <returns>The distances.</returns>
		internal double[,] ReadDist(string fn)
		{
			List<string> lines = new List<string>();
			foreach (string s in File.ReadAllLines(fn)) {
				if (SeekStr(s, 0).Length > 0) lines.Add(s);
			}
			int n = lines.Count;
			string[] lbl = new string[n];
			double[,] d = new double[n, n];
			for (int i = 0; i < n; i++) {
				lbl[i] = SeekStr(lines[i], 0);
				for (int j = 0; j < n; j++) d[i, j] = double.Parse(SeekStr(lines[i], j + 1));
			}
			LabelObj = lbl;
			Module1.nImg = n;
			return d;
		}

		/// <summary>
		/// Writes the cluster list: the objects, then the merges in the order made.
		/// </summary>
		/// <param name="fn">File name.</param>
		internal unsafe void WriteList(string fn)
		{
			using (StreamWriter sw = new StreamWriter(fn)) {
				for (int i = 0; i < Module1.n0; i++) {
					cmmn.Cluster* cp = SeekC(i);
					if (cp->ID0 < 0) {
						sw.WriteLine(i + "\t" + LabelObj[i]);
					} else {
						sw.WriteLine(i + "\t" + cp->ID0 + "\t" + cp->ID1 + "\t" + cp->Dist.ToString("F4"));
					}
				}
			}
		}
	}
}
