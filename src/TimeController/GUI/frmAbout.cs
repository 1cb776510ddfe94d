/*
 * Shows the program's About dialog and, on load, runs a licence check on a background thread that
 * decides whether the Register button appears. CheckSystem first tries a registration file in the
 * startup folder, then falls back to a trial file in the system folder plus a registry checksum,
 * and creates a seven-day trial record when neither exists. Each path ends by marshalling a status
 * byte array to FxnCheckRet on the UI thread, which shows or hides the button, or warns and exits.
 * RegProduct writes a new registration file from the user name and serial, then reruns CheckSystem
 * to refresh the state. Both record files are TripleDES-encrypted with a key built from the
 * hardware ID.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace CYBEVIO.TimeController.GUI
{
	/// <summary>
	/// Summary description for frmAbout.
	/// </summary>
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblCopyRight;
		private System.Windows.Forms.LinkLabel lnkLblWebSite;
		/// <summary>
		/// Hidden by the designer; only FxnCheckRet makes it visible, for the expired and demo
		/// results.
		/// </summary>
		private System.Windows.Forms.Button btnRegister;
		/// <summary>
		/// Sixteen bytes produced by each successful CheckSystem path: MD5 of
		/// CreateSignature(seed), XORed byte by byte with MD5 of enkey.
		/// </summary>
		private byte[] cryptArr;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Keys typed so far toward the hidden sequence handled in btnOK_KeyPress; its length is
		/// the index of the next expected letter.
		/// </summary>
		private string eEgg="";
		/// <summary>
		/// Localized messages for btnRegister_Click; if UpdateLanguage fails they stay empty.
		/// </summary>
		private string errorRegister="";
		private string invalidData="";

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it overwrites designer text with
			// resource strings.
			UpdateLanguage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.lblWarning = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblCopyRight = new System.Windows.Forms.Label();
			this.lnkLblWebSite = new System.Windows.Forms.LinkLabel();
			this.btnRegister = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblWarning
			// 
			this.lblWarning.Location = new System.Drawing.Point(16, 168);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(368, 80);
			this.lblWarning.TabIndex = 0;
			this.lblWarning.Text = "Warning: this computer program is protected by copyright law and internaltional tr" +
				"eaties. Unauthorized reproduction or distribution of this program, or any portio" +
				"n of it, may result in severe  civil and criminal penalties, and will be prosecu" +
				"ted to the maximum extent possible under the law.";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnOK.ForeColor = System.Drawing.SystemColors.WindowText;
			this.btnOK.Location = new System.Drawing.Point(288, 264);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 24);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnOK_KeyPress);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(90, 90);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 19;
			this.pictureBox1.TabStop = false;
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(120, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(240, 40);
			this.lblTitle.TabIndex = 20;
			this.lblTitle.Text = "PC-Time Manager® 1.2.2";
			// 
			// lblCopyRight
			// 
			this.lblCopyRight.Location = new System.Drawing.Point(112, 72);
			this.lblCopyRight.Name = "lblCopyRight";
			this.lblCopyRight.Size = new System.Drawing.Size(256, 40);
			this.lblCopyRight.TabIndex = 21;
			this.lblCopyRight.Text = "Copyright© Bluebird Labs 2005-2006. All rights reserved.";
			// 
			// lnkLblWebSite
			// 
			this.lnkLblWebSite.Location = new System.Drawing.Point(8, 128);
			this.lnkLblWebSite.Name = "lnkLblWebSite";
			this.lnkLblWebSite.Size = new System.Drawing.Size(376, 16);
			this.lnkLblWebSite.TabIndex = 23;
			this.lnkLblWebSite.TabStop = true;
			this.lnkLblWebSite.Text = "http://www.bluebirdlabs.example";
			this.lnkLblWebSite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lnkLblWebSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// btnRegister
			// 
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRegister.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRegister.ForeColor = System.Drawing.SystemColors.WindowText;
			this.btnRegister.Location = new System.Drawing.Point(192, 264);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(80, 24);
			this.btnRegister.TabIndex = 18;
			this.btnRegister.Text = "Register";
			this.btnRegister.Visible = false;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// frmAbout
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(394, 296);
			this.Controls.Add(this.lnkLblWebSite);
			this.Controls.Add(this.lblCopyRight);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblWarning);
			this.Controls.Add(this.btnRegister);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAbout_Paint);
			this.ResumeLayout(false);
		}
		#endregion
		
		/// <summary>
		/// Loads localized texts from the shared string resource. Any exception is swallowed, so a
		/// missing resource leaves the designer text and empty messages in place.
		/// </summary>
		public void UpdateLanguage()
		{
			try
			{
				System.Resources.ResourceManager resManager
					= new System.Resources.ResourceManager("CYBEVIO.TimeController.GUI.TimeControllerString",typeof(frmAbout).Assembly);
				this.Text=resManager.GetString("frmAbout.Text");
				this.btnRegister.Text=resManager.GetString("frmAbout.btnRegister");
				this.errorRegister=resManager.GetString("frmAbout.errorRegister");
				this.invalidData=resManager.GetString("frmAbout.invalidData");
				resManager.ReleaseAllResources();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Starts the licence check off the UI thread, so the dialog appears without waiting for
		/// file, registry and hashing work.
		/// </summary>
		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			Thread thrdRegSys=new Thread(new ThreadStart(CheckSystem));
			// A background thread does not keep the process alive if the application closes before
			// the check finishes.
			thrdRegSys.IsBackground=true;
			thrdRegSys.Start();
		}
		/// <summary>
		/// Draws a three-pixel light-gray line from x 10 to 370 at y 200 on every repaint, using a
		/// Graphics object made from the window handle rather than e.Graphics.
		/// </summary>
		private void frmAbout_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics grfx=Graphics.FromHwnd(this.Handle);
			Pen linePen=new Pen(Color.LightGray,3);
			grfx.DrawLine(linePen,10,200,370,200);
			linePen.Dispose();
			grfx.Dispose();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Opens the web site in the default browser. A Win32Exception from Process.Start gets its
		/// own message; any other exception gets a generic one.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.bluebirdlabs.example");
			}
			catch(Win32Exception)
			{
				MessageBox.Show("No Registered Browser is found","PC-Time Manager",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			catch(Exception)
			{
				MessageBox.Show("An error Occurred while launching the browser","PC-Time Manager",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Tracks a fixed five-letter sequence typed, ignoring case, while OK has focus. A wrong
		/// key resets to empty and is not retried as a first letter, so typing the first letter
		/// twice leaves the buffer empty. The fifth correct key shows a message and resets.
		/// </summary>
		private void btnOK_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(eEgg.Length)
			{
				case 0:
					if(e.KeyChar.ToString().ToLower()=="j")
						eEgg+=e.KeyChar.ToString().ToLower();
					else
						eEgg="";
					return;
				case 1:
					if(e.KeyChar.ToString().ToLower()=="i")
						eEgg+=e.KeyChar.ToString().ToLower();
					else
						eEgg="";
					return;
				case 2:
					if(e.KeyChar.ToString().ToLower()=="m")
						eEgg+=e.KeyChar.ToString().ToLower();
					else
						eEgg="";
					return;
				case 3:
					if(e.KeyChar.ToString().ToLower()=="m")
						eEgg+=e.KeyChar.ToString().ToLower();
					else
						eEgg="";
					return;
				case 4:
					if(e.KeyChar.ToString().ToLower()=="y")
					{
						MessageBox.Show("Casey has Launched an Egg\nThe Egg says Hello.","Casey");
						eEgg="";
					}
					else
						eEgg="";
					return;
				// Unreachable in practice since the length never exceeds four, but any other
				// length also resets.
				default:
					eEgg="";
					return;
			}
		}

		// Security Checks
		private byte[] CreateSignature(byte[] baseTrans)
		{
			// Turns input of any length into 32 bytes. Two chains of eight rounds each hash the
			// previous block with MD5, XOR it with one key array, then OR it with the next. The
			// first chain fills bytes 0 to 15; the second continues from that result and fills
			// bytes 16 to 31, for sixteen MD5 calls in all.
			int Index=0;
			byte[] tmp1=new byte[16],tmp2=new byte[16],tmp3=new byte[16],tmp4=new byte[32];
			byte[] key1=new byte[16];
			byte[] key2=new byte[16];
			byte[] key3=new byte[16];
			byte[] key4=new byte[16];
			byte[] key5=new byte[16];
			byte[] key6=new byte[16];
			byte[] key7=new byte[16];
			byte[] key8=new byte[16];
			byte[] key9=new byte[16];
			byte[] key10=new byte[16];
			byte[] key11=new byte[16];
			byte[] key12=new byte[16];
			byte[] key13=new byte[16];
			byte[] key14=new byte[16];
			byte[] key15=new byte[16];
			byte[] key16=new byte[16];
			
			MD5CryptoServiceProvider obj=new MD5CryptoServiceProvider();
			tmp1=obj.ComputeHash(baseTrans);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key1[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key2[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key3[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key4[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key5[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key6[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key7[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key8[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key9[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key10[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key11[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key12[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key13[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key14[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key15[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index]  | key16[Index]);
			// Saves the first chain's final block before the second chain overwrites tmp3.
			for(Index=0;Index < 16 ;Index++)
				tmp4[Index]=tmp3[Index];
			
			// Starts from the first half, not from baseTrans, so the second half depends on the
			// first.
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key1[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key2[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key3[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key4[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key5[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key6[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key7[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key8[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key9[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key10[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key11[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key12[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key13[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index] | key14[Index]);
			
			tmp1=obj.ComputeHash(tmp3);
			for(Index=0;Index < 16 ;Index++)
				tmp2[Index]=(byte)(tmp1[Index] ^ key15[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp3[Index]=(byte)(tmp2[Index]  | key16[Index]);
			for(Index=0;Index < 16 ;Index++)
				tmp4[Index+16]=tmp3[Index];
			
			obj.Clear();

			return tmp4;
		}
		/// <summary>
		/// Runs on the worker thread and reports through Invoke. Order of attempts: registration
		/// file, then trial file with registry and clock checks, then creating a new trial.
		/// Outcomes are told apart by exception message text equal to strPatched or strFailure, so
		/// those arrays must not change independently.
		/// </summary>
		private void CheckSystem()
		{
			// ASCII bytes of file names, a registry path, a value name and status texts; each is
			// turned into a string with Encoding.ASCII where used.
			byte[] hexClock={0x5C,0x63,0x66,0x70,0x6B,0x63,0x74,0x62,0x2E,0x64,0x6C,0x6E};
			byte[] hexSoftClock={0x5C,0x63,0x6F,0x74,0x69,0x6D,0x73,0x6F,0x63,0x6B,0x32,0x2E,0x6E,0x69,0x6D};
			byte[] hexRegistryAppKey={0x53,0x4F,0x46,0x54,0x57,0x41,0x52,0x45,0x5C,0x4D,0x69,0x63,0x72,0x6F,0x73,
						0x6F,0x66,0x74,0x5C,0x57,0x69,0x6E,0x64,0x6F,0x77,0x73,0x5C,0x43,0x75,0x72,0x72,
						0x65,0x6E,0x74,0x56,0x65,0x72,0x73,0x69,0x6F,0x6E,0x5C,0x55,0x57,0x6F,0x72,0x64,
						0x43,0x6F,0x6D,0x70,0x61,0x74,0x69,0x62,0x69,0x6C,0x69,0x74,0x79,0x32};
			byte[] hexRegistryAppValue={0x63,0x6F,0x6D,0x74,0x70,0x72,0x65,0x76,0x61,0x6C};
			byte[] strConfi={0x5C,0x30,0x2E,0x6C,0x6F,0x67};
			byte[] strPatched={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x68,0x61,0x73,0x20,0x62,0x65,0x65,
				   0x6E,0x20,0x74,0x61,0x6D,0x70,0x65,0x72,0x65,0x64,0x20,0x77,0x69,0x74,0x68};
			byte[] strFailure={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x48,0x61,0x73,0x20,0x45,0x78,
						0x70,0x69,0x72,0x65,0x64};
			byte[] strDemo={0x54,0x68,0x69,0x73,0x20,0x69,0x73,0x20,0x61,0x20,0x44,0x65,0x6D,0x6F,0x20,0x56,0x65,0x72,0x73,
						0x69,0x6F,0x6E};
			byte[] strSucc={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x69,0x73,0x20,0x72,0x65,0x67,0x69,0x73,
						0x74,0x65,0x72,0x65,0x64,0x20,0x73,0x75,0x63,0x63,0x65,0x73,0x73,0x66,0x75,0x6C,0x6C,0x79};

			// Fresh 34-byte buffers; reg, pass and nil serve as XOR masks for seeds and enkey
			// feeds the MD5 mask for cryptArr.
			byte[] reg=new byte[34];
			byte[] pass=new byte[34];
			byte[] nil=new byte[34];
			byte[] enkey=new byte[34];
			try
			{
				// FileShare.None makes the open fail if another handle has the file. Any failure
				// in this block, including a missing file, moves to the trial path.
				FileStream FS_Registry=new FileStream(Application.StartupPath + Encoding.ASCII.GetString(hexClock),FileMode.Open,FileAccess.Read,FileShare.None);
				byte[] bytRegBuffer=new Byte[FS_Registry.Length];
				FS_Registry.Read(bytRegBuffer,0,bytRegBuffer.Length);
				FS_Registry.Close();
				CYBEVIO.Hardware Hardware=new CYBEVIO.Hardware();
				// The decryption key comes from GetALLHardwareID, tying the record to the value
				// that call returns on this machine.
				CYBEVIO.Cryptography.TripleDESCrypt DeEncryptClk=new CYBEVIO.Cryptography.TripleDESCrypt(Hardware.GetALLHardwareID());
				CYBEVIO.InstallInfo deSerial=new CYBEVIO.InstallInfo();
				deSerial.DeSerialize(DeEncryptClk.DecryptTripleDESToByte(bytRegBuffer));
				
				// Parameters[1] is the seed stored by RegProduct, the decrypted serial bytes.
				byte[] baseSeed=(byte[])deSerial.Parameters[1];
				
				byte[] transArr=new byte[34];

				// Needs at least 34 seed bytes; a shorter seed throws IndexOutOfRangeException and
				// falls through to the trial path.
				for(int index=0;index < 34;index++)
				{
					transArr[index]=(byte)(reg[index] ^ baseSeed[index]);
				}
				byte[] myArray;
				MD5CryptoServiceProvider Obj1=new MD5CryptoServiceProvider();

				CYBEVIO.Data.HardData myData=new CYBEVIO.Data.HardData();

				myArray=Obj1.ComputeHash(enkey);

				byte[] BaseArray=Obj1.ComputeHash(CreateSignature(transArr));

				cryptArr=new byte[16];
				for(int i=0;i<16;i++)
					cryptArr[i]=(byte)(BaseArray[i] ^ myArray[i]);
				Obj1.Clear();
	
				// Control.Invoke runs FxnCheckRet on the UI thread and blocks this thread until it
				// returns.
				delResult delres=new delResult(FxnCheckRet);
				object []objArr = new object[]{strSucc,null};
				Invoke(delres,objArr);
			}
			catch
			{
				try
				{
					// A registration file that failed to load is deleted, so the next load goes
					// straight to the trial checks.
					if(System.IO.File.Exists(Application.StartupPath + Encoding.ASCII.GetString(hexClock)))
						System.IO.File.Delete(Application.StartupPath + Encoding.ASCII.GetString(hexClock));
					CYBEVIO.Data.HardData myData1=new CYBEVIO.Data.HardData();
					FileStream fsTemp=new FileStream(System.Environment.GetFolderPath(Environment.SpecialFolder.System) + Encoding.ASCII.GetString(hexSoftClock),FileMode.Open,FileAccess.Read,FileShare.None);
					byte[] bytBuf=new byte[fsTemp.Length];
					fsTemp.Read(bytBuf,0,bytBuf.Length);
					fsTemp.Close();
					#region registry Check
					// Missing key, missing value or a checksum mismatch raises strPatched; other
					// errors here, such as a failed int cast, are ignored and the check continues.
					try
					{
						RegistryKey GlobalListner=Microsoft.Win32.Registry.LocalMachine;
						RegistryKey tmprKey=GlobalListner.OpenSubKey(Encoding.ASCII.GetString(hexRegistryAppKey),false);
						if(tmprKey == null)
						{
							GlobalListner.Close();
							throw new Exception(Encoding.ASCII.GetString(strPatched));
						}
						if(tmprKey.GetValue(Encoding.ASCII.GetString(hexRegistryAppValue)) == null)
						{
							tmprKey.Close();
							GlobalListner.Close();
							throw new Exception(Encoding.ASCII.GetString(strPatched));
						}
						if((int)tmprKey.GetValue(Encoding.ASCII.GetString(hexRegistryAppValue)) != myData1.GetAppCheckSum(System.Environment.GetFolderPath(Environment.SpecialFolder.System) + Encoding.ASCII.GetString(hexSoftClock)))
						{
							throw new Exception(Encoding.ASCII.GetString(strPatched));
						}
						tmprKey.Close();
						GlobalListner.Close();
					}
					catch(Exception exp)
					{
						// Only the tamper exception leaves this block; everything else is
						// swallowed.
						if(exp.Message == Encoding.ASCII.GetString(strPatched))
							throw exp;
					}
					#endregion
					CYBEVIO.Hardware Hardware=new CYBEVIO.Hardware();
					CYBEVIO.Cryptography.TripleDESCrypt DeEncryptClk=new CYBEVIO.Cryptography.TripleDESCrypt(Hardware.GetALLHardwareID());
					CYBEVIO.InstallInfo validData=new CYBEVIO.InstallInfo();
					validData.DeSerialize(DeEncryptClk.DecryptTripleDESToByte(bytBuf));
					byte[] baseSeed=(byte[])validData.Parameters[1];
					// AntiHack Skills to Sys time
					if(CYBEVIO.UtilityLibrary.General.Tools.CUtilities.IsWinXP())
					{
						try
						{
							// Drops the last eight characters of the system directory path, so a
							// 19-character path keeps its first 11, then appends the file name.
							if(System.IO.File.Exists(System.Environment.SystemDirectory.Substring(0,System.Environment.SystemDirectory.Length-8) + Encoding.ASCII.GetString(strConfi)))
							{
								FileInfo fi=new FileInfo(System.Environment.SystemDirectory.Substring(0,System.Environment.SystemDirectory.Length-8) + Encoding.ASCII.GetString(strConfi));
								// A last-access time later than now means the clock has been moved
								// back since that access.
								if(fi.LastAccessTime > System.DateTime.Now)
									throw new Exception(Encoding.ASCII.GetString(strPatched));
							}
						}
						catch(Exception exp)
						{
							if(exp.Message == Encoding.ASCII.GetString(strPatched))
								throw exp;
						}
					}

					// A trial record stores now plus seven days, so an expiry more than seven days
					// ahead cannot come from this code and is reported as tampering.
					if(((DateTime)validData.Parameters[0])-DateTime.Now  > new TimeSpan(7,0,0,0))
					{
						throw new Exception(Encoding.ASCII.GetString(strPatched));
					}

					// Expiry reached or passed reports strFailure, which FxnCheckRet handles by
					// showing Register.
					if(DateTime.Now >= (DateTime)validData.Parameters[0])
					{
						throw new Exception(Encoding.ASCII.GetString(strFailure));
					}
					MD5CryptoServiceProvider Obj1=new MD5CryptoServiceProvider();
					byte[] myArray=Obj1.ComputeHash(enkey);

					byte[] BaseArray=Obj1.ComputeHash(CreateSignature(baseSeed));

					cryptArr=new byte[16];
					for(int i=0;i<16;i++)
						cryptArr[i]=(byte)(BaseArray[i] ^ myArray[i]);
					Obj1.Clear();
	
					delResult delres=new delResult(FxnCheckRet);
					// TimeSpan.Days truncates, so adding one counts a partial day: 2.5 days left
					// is sent as 3.
					object []objArr = new object[]{strDemo,((DateTime)validData.Parameters[0]-DateTime.Now).Days + 1};
					Invoke(delres,objArr);
				}
				catch(Exception exp)
				{
					// Tamper and expiry results stop here; any other failure means no usable trial
					// file and goes on to create one.
					if(exp.Message == Encoding.ASCII.GetString(strPatched))
					{
						delResult delres=new delResult(FxnCheckRet);
						object []objArr = new object[]{strPatched,null};
						Invoke(delres,objArr);
						return;
					}
					else if(exp.Message == Encoding.ASCII.GetString(strFailure))
					{
						delResult delres=new delResult(FxnCheckRet);
						object []objArr = new object[]{strFailure,null};
						Invoke(delres,objArr);
						return;
					}
					// A registry value that exists with no readable trial file counts as tampering
					// rather than a first run.
					try
					{
						RegistryKey GlobalListner=Microsoft.Win32.Registry.LocalMachine;
						RegistryKey tmprKey=GlobalListner.OpenSubKey(Encoding.ASCII.GetString(hexRegistryAppKey),false);
						if(tmprKey != null)
						{
							if(tmprKey.GetValue(Encoding.ASCII.GetString(hexRegistryAppValue)) == null)
							{
								tmprKey.Close();
								GlobalListner.Close();
							}
							else
							{
								delResult delres=new delResult(FxnCheckRet);
								object []objArr = new object[]{strPatched,null};
								Invoke(delres,objArr);
								return;
							}
						}
						else
						{
							GlobalListner.Close();
						}
						tmprKey.Close();
						GlobalListner.Close();
					}
					catch(Exception exp1)
					{
						if(exp1.Message == Encoding.ASCII.GetString(strPatched))
						{
							delResult delres=new delResult(FxnCheckRet);
							object []objArr = new object[]{strPatched,null};
							Invoke(delres,objArr);
							return;
						}
					}
					// First-run path: builds a trial record of expiry now plus seven days and a
					// 34-byte seed XORed from nil and pass.
					ArrayList myArr=new ArrayList();
					byte[] transArr=new byte[34];

					for(int index=0;index < 34;index++)
					{
						transArr[index]=(byte)(nil[index] ^ pass[index]);
					}
					myArr.Add(DateTime.Now + new TimeSpan(7,0,0,0));
					myArr.Add(transArr);
					CYBEVIO.InstallInfo dataRec=new CYBEVIO.InstallInfo(myArr);
					CYBEVIO.Hardware generator=new CYBEVIO.Hardware();
					CYBEVIO.Cryptography.TripleDESCrypt EncryptClk=new CYBEVIO.Cryptography.TripleDESCrypt(generator.GetALLHardwareID());
					byte[] bytBuf=EncryptClk.EncryptTripleDESToByte(dataRec.Serialize());
					// CreateNew throws IOException if the file already exists.
					FileStream FS_Registry=new FileStream(System.Environment.GetFolderPath(Environment.SpecialFolder.System) + Encoding.ASCII.GetString(hexSoftClock),FileMode.CreateNew,FileAccess.Write,FileShare.None);
					FS_Registry.Write(bytBuf,0,bytBuf.Length);
					FS_Registry.Close();
					// Registry Check
					RegistryKey GlobalListner1=Microsoft.Win32.Registry.LocalMachine;
					// Opened writable and created if missing, so the checksum of the new trial
					// file can be stored for the next run's comparison.
					RegistryKey tmprKey1=GlobalListner1.OpenSubKey(Encoding.ASCII.GetString(hexRegistryAppKey),true);
					if(tmprKey1 == null)
					{
						tmprKey1=GlobalListner1.CreateSubKey(Encoding.ASCII.GetString(hexRegistryAppKey));
					}
					CYBEVIO.Data.HardData myData=new CYBEVIO.Data.HardData();
					tmprKey1.SetValue(Encoding.ASCII.GetString(hexRegistryAppValue),myData.GetAppCheckSum(System.Environment.GetFolderPath(Environment.SpecialFolder.System) + Encoding.ASCII.GetString(hexSoftClock)));

					MD5CryptoServiceProvider Obj1=new MD5CryptoServiceProvider();
					byte[] myArray=Obj1.ComputeHash(enkey);

					byte[] BaseArray=Obj1.ComputeHash(CreateSignature(transArr));

					cryptArr=new byte[16];
					for(int i=0;i<16;i++)
						cryptArr[i]=(byte)(BaseArray[i] ^ myArray[i]);
					Obj1.Clear();
					tmprKey1.Close();
					GlobalListner1.Close();
					
					// A fresh trial always reports seven days.
					delResult delresDemo=new delResult(FxnCheckRet);
					object []objArrDemo = new object[]{strDemo,7};
					Invoke(delresDemo,objArrDemo);
				}
			}
		}

		/// <summary>
		/// Signature for reporting a status array and an optional day count from the worker thread.
		/// </summary>
		private delegate void delResult(byte[] res,object val);

		/// <summary>
		/// Picks the outcome by array length alone: 34 bytes warns with strErrSet and exits, 23
		/// (expired) and 22 (demo) show Register, 38 (registered) hides it. The four lengths must
		/// stay distinct and match the arrays in CheckSystem; val is not read here.
		/// </summary>
		private void FxnCheckRet(byte[] thrdMsg,object val)
		{
			byte[] strPatched={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x68,0x61,0x73,0x20,0x62,0x65,0x65,
								 0x6E,0x20,0x74,0x61,0x6D,0x70,0x65,0x72,0x65,0x64,0x20,0x77,0x69,0x74,0x68};
			byte[] strFail={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x48,0x61,0x73,0x20,0x45,0x78,
							  0x70,0x69,0x72,0x65,0x64};

			byte[] strDemo={0x54,0x68,0x69,0x73,0x20,0x69,0x73,0x20,0x61,0x20,0x44,0x65,0x6D,0x6F,0x20,0x56,0x65,0x72,0x73,
							0x69,0x6F,0x6E};
			byte[] strSucc={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x69,0x73,0x20,0x72,0x65,0x67,0x69,0x73,
							0x74,0x65,0x72,0x65,0x64,0x20,0x73,0x75,0x63,0x63,0x65,0x73,0x73,0x66,0x75,0x6C,0x6C,0x79};

			byte[] strErrSet={0x41,0x70,0x70,0x6C,0x69,0x63,0x61,0x74,0x69,0x6F,0x6E,0x20,0x73,0x65,0x74,0x74,0x69,0x6E,
							0x67,0x73,0x20,0x61,0x72,0x65,0x20,0x69,0x6E,0x76,0x61,0x6C,0x69,0x64};
			if(thrdMsg.Length == strPatched.Length)
			{
				MessageBox.Show(Encoding.ASCII.GetString(strErrSet),"PC-Time Manager",MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Application.Exit returns, so the explicit return stops the remaining length
				// checks.
				Application.Exit();
				return;
			}

			if(thrdMsg.Length == strFail.Length)
			{
				this.btnRegister.Visible=true;
				return;
			}

			if(thrdMsg.Length == strDemo.Length)
			{
				this.btnRegister.Visible=true;
				return;
			}
			if(thrdMsg.Length == strSucc.Length)
			{
				btnRegister.Visible=false;
				return;
			}

		}
		/// <summary>
		/// Shows the registration dialog and, on OK, replaces the registration file. Its first
		/// entry is the current time, its second is the serial decrypted with a key derived from
		/// the user name, and the whole record is re-encrypted with the hardware-ID key.
		/// </summary>
		private void RegProduct()
		{
			byte[] hexClock={0x5C,0x63,0x66,0x70,0x6B,0x63,0x74,0x62,0x2E,0x64,0x6C,0x6E};
			frmRegister objRegister=new frmRegister();
			if(objRegister.ShowDialog(this)==DialogResult.OK)
			{
				// Deleted first because the following CreateNew fails on an existing file.
				if(System.IO.File.Exists(Application.StartupPath + Encoding.ASCII.GetString(hexClock)))
					System.IO.File.Delete(Application.StartupPath + Encoding.ASCII.GetString(hexClock));

				FileStream FS_Registry=new FileStream(Application.StartupPath + Encoding.ASCII.GetString(hexClock),FileMode.CreateNew,FileAccess.Write,FileShare.None);
				CYBEVIO.Hardware Hardware=new CYBEVIO.Hardware();
				CYBEVIO.Cryptography.TripleDESCrypt EncryptClk=new CYBEVIO.Cryptography.TripleDESCrypt(Hardware.GetALLHardwareID());
				CYBEVIO.InstallInfo dataRec=new CYBEVIO.InstallInfo();
				dataRec.Parameters=new ArrayList();
				dataRec.Parameters.Add(DateTime.Now);
				MD5CryptoServiceProvider Obj1=new MD5CryptoServiceProvider();
				// Key is MD5 of CreateSignature over the user name's ASCII bytes, so the serial
				// only decrypts with the matching name.
				CYBEVIO.Cryptography.TripleDESCrypt DecryptClk=new CYBEVIO.Cryptography.TripleDESCrypt(Obj1.ComputeHash(CreateSignature(Encoding.ASCII.GetBytes(objRegister.UserName))));
				try
				{
					// The serial is a hex string turned into bytes before decryption; any failure
					// closes the file and throws ArgumentException for btnRegister_Click.
					dataRec.Parameters.Add(DecryptClk.DecryptTripleDESToByte(CYBEVIO.UtilityLibrary.General.Tools.CUtilities.ConvertHexStringToArr(objRegister.Serial)));
				}
				catch
				{
					FS_Registry.Close();
					throw new ArgumentException("Error in inserted data");
				}
				byte[] bytBuf=EncryptClk.EncryptTripleDESToByte(dataRec.Serialize());
				Obj1.Clear();
				FS_Registry.Write(bytBuf,0,bytBuf.Length);
				FS_Registry.Close();
				// Called directly on the UI thread, where Control.Invoke runs FxnCheckRet at once,
				// so the button state updates before this method returns.
				this.CheckSystem();
			}
			objRegister.Dispose();
		}
		/// <summary>
		/// ArgumentException means the name or serial could not be decoded; any other exception,
		/// such as file or registry errors, shows the general registration error.
		/// </summary>
		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			try
			{
				RegProduct();
			}
			catch(ArgumentException)
			{
				MessageBox.Show(this.invalidData,"Virtual Screen Spy",MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
			catch(Exception)
			{
				MessageBox.Show(this.errorRegister,"Virtual Screen Spy",MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
