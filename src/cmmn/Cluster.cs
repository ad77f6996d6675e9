namespace ClusterAnalysisDist.cmmn {

	/// <summary>
	/// A cluster, kept in unmanaged memory: an object, or the merge of two clusters.
	/// </summary>
	public struct Cluster
	{
		/// <summary>Cluster ID.</summary>
		public int ID;
		/// <summary>IDs of the two members, lower first; -1 for an object.</summary>
		public int ID0;
		public int ID1;
		/// <summary>Number of objects.</summary>
		public int nObj;
		/// <summary>Distance at which it was made; 0 for an object.</summary>
		public double Dist;
	}
}
