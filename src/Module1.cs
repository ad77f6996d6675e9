namespace ClusterAnalysisDist {
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// Shared values and the clustering itself.
	/// </summary>
	public static class Module1
	{
		/// <summary>
		/// How the distance of a merged cluster to another is made from its members'.
		/// </summary>
		public enum Linkage { Nearest, Mean, Furthest }

		/// <summary>Number of objects.</summary>
		public static int nImg;
		/// <summary>Number of clusters, 2*nImg-1.</summary>
		public static int n0;
		/// <summary>Pairs of a cluster ID and its cluster pointer; the last pair is the root.</summary>
		public static long[] plEC;
		/// <summary>Distance of the root.</summary>
		public static double MaxDist0;

		/// <summary>
		/// The start.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MyForm());
		}

		/// <summary>
		/// Agglomerative clustering of nImg objects; each step merges the two closest clusters.
		/// </summary>
		/// <param name="d">Distances between the objects.</param>
		/// <param name="lk">Linkage.</param>
		public static unsafe void Clustering(double[,] d, Linkage lk)
		{
			if (plEC != null) {
				for (int k = 0; k < n0; k++) Marshal.FreeHGlobal(new IntPtr(plEC[k*2+1]));
			}
			n0 = 2*nImg - 1;
			plEC = new long[n0*2];
			double[,] dd = new double[n0, n0];
			bool[] act = new bool[n0];
			cmmn.Cluster*[] c = new cmmn.Cluster*[n0];
			for (int k = 0; k < n0; k++) {
				c[k] = (cmmn.Cluster*)Marshal.AllocHGlobal(sizeof(cmmn.Cluster));
				plEC[k*2] = k;
				plEC[k*2+1] = (long)c[k];
				c[k]->ID = k;
				if (k < nImg) {
					c[k]->ID0 = c[k]->ID1 = -1;
					c[k]->nObj = 1;
					c[k]->Dist = 0;
					act[k] = true;
					for (int j = 0; j < nImg; j++) dd[k, j] = d[k, j];
					continue;
				}
				// The closest pair; on a tie, the lowest lower ID, then the lowest higher ID.
				int a = -1, b = -1;
				for (int i = 0; i < k; i++) {
					for (int j = i + 1; j < k; j++) {
						if (act[i] && act[j] && (a < 0 || dd[i, j] < dd[a, b])) { a = i; b = j; }
					}
				}
				int na = c[a]->nObj, nb = c[b]->nObj;
				c[k]->ID0 = a;
				c[k]->ID1 = b;
				c[k]->nObj = na + nb;
				c[k]->Dist = dd[a, b];
				act[a] = act[b] = false;
				for (int j = 0; j < k; j++) {
					if (!act[j]) continue;
					double da = dd[a, j], db = dd[b, j];
					dd[k, j] = dd[j, k] = lk == Linkage.Nearest ? Math.Min(da, db)
						: lk == Linkage.Furthest ? Math.Max(da, db) : (na*da + nb*db)/(na + nb);
				}
				act[k] = true;
			}
			MaxDist0 = c[n0 - 1]->Dist;
		}
	}
}
