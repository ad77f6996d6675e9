namespace ClusterAnalysisDist {
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for MyForm.
	/// </summary>
	public partial class MyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonNearest;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog2;
		private System.Windows.Forms.Button buttonFurthest;
		private System.Windows.Forms.Button buttonMean;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string[] LabelObj;
		private Bitmap bm;
		private Graphics g;
		private int bmw;
		private int bmh;
		private int hrzntl0;
		private int hrzntl1;
		private double dgap;
		private double cpos;
		private double minD;
		private System.Drawing.Font fnt;
		private Brush bshBk;
		private Pen pn;

		/// <summary>
		/// Constructor.
		/// </summary>
		public MyForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		// ===============================================================
		// Handlers
		//

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonNearest = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
			this.buttonFurthest = new System.Windows.Forms.Button();
			this.buttonMean = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonNearest
			// 
			this.buttonNearest.Location = new System.Drawing.Point(50, 43);
			this.buttonNearest.Name = "buttonNearest";
			this.buttonNearest.Size = new System.Drawing.Size(75, 23);
			this.buttonNearest.TabIndex = 0;
			this.buttonNearest.Text = "最短距離法";
			this.buttonNearest.UseVisualStyleBackColor = true;
			this.buttonNearest.Click += new System.EventHandler(this.buttonNearest_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(182, 114);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// buttonFurthest
			// 
			this.buttonFurthest.Location = new System.Drawing.Point(50, 180);
			this.buttonFurthest.Name = "buttonFurthest";
			this.buttonFurthest.Size = new System.Drawing.Size(75, 23);
			this.buttonFurthest.TabIndex = 2;
			this.buttonFurthest.Text = "最長距離法";
			this.buttonFurthest.UseVisualStyleBackColor = true;
			this.buttonFurthest.Click += new System.EventHandler(this.buttonFurthest_Click);
			// 
			// buttonMean
			// 
			this.buttonMean.Location = new System.Drawing.Point(50, 114);
			this.buttonMean.Name = "buttonMean";
			this.buttonMean.Size = new System.Drawing.Size(75, 23);
			this.buttonMean.TabIndex = 3;
			this.buttonMean.Text = "群間平均法";
			this.buttonMean.UseVisualStyleBackColor = true;
			this.buttonMean.Click += new System.EventHandler(this.buttonMean_Click);
			// 
			// MyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.buttonMean);
			this.Controls.Add(this.buttonFurthest);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonNearest);
			this.Name = "MyForm";
			this.Text = "MyForm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Cleaning up.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Formatter.
		/// </summary>
		/// <param name="str">A string.</param>
		/// <param name="pos">The position to be extracted.</param>
		private string SeekStr(string str, int pos)
		{
			char[] delimiterChars = {' ', '\t', ',', '/'};
			string[] words = str.Split(delimiterChars);
			int maxPos = words.Length;
			int lp, cp;
			string retstr = "";

			lp = -1;
			cp = 0;
			// Empty words, which come from runs of delimiters, are skipped, so pos counts only
			// non-empty fields. If pos is past the last field, an empty string is returned.
			while (true) {
				if (words[cp].Length > 0) {
					lp++;
				}
				cp++;
				if (lp == pos) {
					retstr = words[cp-1];
					break;
				}
				if (cp >= maxPos) break;
			}

			return retstr;
		}

		/// <summary>
		/// To seek cluster by its ID.
		/// </summary>
		/// <param name="cid">Cluster ID.</param>
		/// <returns>A cluster pointer.</returns>
		private unsafe cmmn.Cluster* SeekC(int cid)
		{
			int i = 0;
			// plEC holds pairs of entries, a cluster ID followed by its cluster pointer, so the ID
			// sits at the even index i*2 and the pointer at i*2+1. n0 bounds the number of pairs
			// searched.
			while (Module1.plEC[i*2] != cid) {
				i++;
				if (i >= Module1.n0) throw new Exception("Range Error in SeekC.");
			}
			return (cmmn.Cluster*)Module1.plEC[i*2+1];
		}

		/// <summary>
		/// Maps a distance linearly onto the horizontal pixel range hrzntl0..hrzntl1. With hrzntl0
		/// = 300, hrzntl1 = 900, minD = 0 and MaxDist0 = 10, a distance of 5 maps to 600. If
		/// MaxDist0 equals minD, every distance maps to hrzntl0.
		/// </summary>
		int hrzntlPos(double v)
		{
			if (Module1.MaxDist0 == minD) return hrzntl0;
			return (int)((hrzntl1 - hrzntl0)*(v-minD)/(Module1.MaxDist0-minD) + hrzntl0);
		}

		/// <summary>
		/// To begin drawing of dendro-chart.
		/// </summary>
		/// <param name="TitleStr">The title of chart.</param>
		private unsafe void DrawTree(string TitleStr)
		{
			saveFileDialog2.Filter = "BitMap File (*.bmp)|*.bmp";
			saveFileDialog2.FileName = "";
			saveFileDialog2.Title = "File name of tree diagram";
			// Nothing is drawn or saved unless the user picks a file name.
			if (saveFileDialog2.ShowDialog() != System.Windows.Forms.DialogResult.Cancel) {
				Debug.WriteLine("DrawTree started.");
				// The bitmap grows 50 pixels per image in each direction, with fixed margins. For
				// nImg = 8, it is 1000 by 700 pixels.
				bmw = (Module1.nImg + 12)*50;
				bmh = (Module1.nImg + 6)*50;
				bm = new Bitmap(bmw, bmh);
				g = Graphics.FromImage(bm);
				Brush bshWhite = new SolidBrush(Color.White);
				g.FillRectangle(bshWhite, 0, 0, bmw, bmh);
				fnt = new System.Drawing.Font("ＭＳ ゴシック", 45, GraphicsUnit.Pixel);
				Brush fbsh = new SolidBrush(Color.Black);
				bshBk = fbsh;
				SizeF sz;
				g.DrawString(TitleStr, fnt, fbsh, 50, 50);
				// Calc parameters
				hrzntl0 = 300;
				// The axis ends 200 pixels short of the right edge, leaving room for the
				// right-hand label.
				hrzntl1 = bmw - 200;

				double minDst = minD;
				double maxDst = Module1.MaxDist0;
				Debug.WriteLine("minD = " + minDst.ToString());
				Debug.WriteLine("MaxDist0 = " + maxDst.ToString());

				Pen fpn = new Pen(Color.Black, 5.0f);
				pn = fpn;
				// Draw t-axis
				g.DrawLine(fpn, hrzntlPos(minDst), 125, hrzntlPos(Module1.MaxDist0), 125);
				g.DrawLine(fpn, hrzntlPos(minDst), 120, hrzntlPos(minDst), 130);
				Debug.WriteLine("Alarming...");
				Debug.WriteLine("MaxDist0 = " + maxDst.ToString());
				Debug.WriteLine("   hrzntl = " + hrzntlPos(Module1.MaxDist0).ToString());
				g.DrawLine(fpn, hrzntlPos(Module1.MaxDist0), 120, hrzntlPos(Module1.MaxDist0), 130);
				// Display t-axis number
				string str0 = minDst.ToString("F2");
				sz = g.MeasureString(str0, fnt);
				float ps = hrzntlPos(minDst);
				// Each number is centred under its tick by shifting it left by half its measured
				// width.
				g.DrawString(str0, fnt, bshBk, (float)(ps - sz.Width*0.5), 150);
				string str1 = maxDst.ToString("F2");
				sz = g.MeasureString(str1, fnt);
				float ps1 = hrzntlPos(Module1.MaxDist0);
				g.DrawString(str1, fnt, bshBk, (float)(ps1 - sz.Width*0.5), 150);
				// Draw dendro-chart
				dgap = 50;
				// dgap and cpos are set before the chart is drawn, because CheckClusterSim starts
				// from these values.
				cpos = 200;
				// The last pair in plEC holds the root of the tree, and the chart is drawn from
				// that root.
				cmmn.Cluster* cp = (cmmn.Cluster*)Module1.plEC[(Module1.n0 - 1)*2 + 1];
				CheckClusterSim(cp);
				// Save picture and exit.
				bm.Save(saveFileDialog2.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
				bshWhite.Dispose();
				fbsh.Dispose();
				fpn.Dispose();
				fnt.Dispose();
				g.Dispose();
				bm.Dispose();
				MessageBox.Show(saveFileDialog2.FileName + " was saved.");
			}
		}

		/// <summary>
		/// To draw a cluster's subtree: an object takes the next row, a merged cluster joins its members.
		/// </summary>
		/// <param name="cp">A cluster pointer.</param>
		/// <returns>The vertical position of the cluster's line.</returns>
		private unsafe double CheckClusterSim(cmmn.Cluster* cp)
		{
			if (cp->ID0 < 0) {
				SizeF sz = g.MeasureString(LabelObj[cp->ID], fnt);
				g.DrawString(LabelObj[cp->ID], fnt, bshBk, hrzntl0 - sz.Width, (float)cpos);
				cpos += dgap;
				return cpos - dgap/2;
			}
			cmmn.Cluster* c0 = SeekC(cp->ID0);
			cmmn.Cluster* c1 = SeekC(cp->ID1);
			double p0 = CheckClusterSim(c0);
			double p1 = CheckClusterSim(c1);
			int x = hrzntlPos(cp->Dist);
			g.DrawLine(pn, hrzntlPos(c0->Dist), (float)p0, x, (float)p0);
			g.DrawLine(pn, hrzntlPos(c1->Dist), (float)p1, x, (float)p1);
			g.DrawLine(pn, x, (float)p0, x, (float)p1);
			return (p0 + p1)/2;
		}
	}
}
