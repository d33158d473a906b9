/*
 * Backs the "DataUpdate" screen, which exports the current corporation's elements to a folder,
 * imports such a folder into a corporation, deletes the corporation's elements, or asks the server
 * to run an update. Every handler works through the service returned by
 * HRTools.GetHRElemFactoryWS() and reads the current user and corporation from HRAppCtrl.registry.
 * Export writes each element as "<elementID>.xml", and attachments as "<elementID>_<attachment
 * name>". Import depends on that naming: it creates all new elements first, remaps links from old
 * names to new ones, then saves each element with its attachments. IsInsideFolder keeps attachment
 * reads and writes inside the chosen folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using a2i2m.element_manager;
using a2i2m.system;
using a2im_ctrl;

namespace crud_data_update_plugin
{
	/// <summary>
	/// Summary description for GUI.
	/// </summary>
	public class GUI : CrudGUICtrl
	{
		private IContainer components;
		private Panel panel2;
		private ToolTip toolTip1;
		private ImageList imageList1;
		private Label label1;
		private Label label2;
		private Button updateDB;
		private Button importDB;
		private Button exportDB;
		private Button deleteDB;
		/// <summary>
		/// Target corporation for import; the constructor fills it with the current corporation
		/// name.
		/// </summary>
		private TextBox importCorpName;
		private Label label3;
		private Panel panel3;
		private Panel panel6;
		private Panel panel5;
		private Label label6;
		private Panel panel4;
		private Label label4;
		private Panel panel7;
		private Panel panel8;
		private Label label7;
		
		public static void UsedForJIT()
		{
		}
		/// <summary>
		/// Public constructor : initialises the instance components with the visual designer
		/// </summary>
		public GUI()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			FinishedInitializeComponent();

			metaElementName = GetMetaElementName();
			// Pre-fills the import target with the logged-in corporation, so a plain import goes
			// back into the same corporation.
			importCorpName.Text = (string) HRAppCtrl.registry["core/corpName"];
			FinishInit();
		}
		/// <summary>
		/// Used from the Factory to dertermine the ModelElement to edit
		/// </summary>
		/// <returns></returns>
		public static string GetMetaElementName()
		{
			return "DataUpdate";
		}
		
		private void updateDB_Click(object sender, System.EventArgs e)
		{
			// The server update is run for the user and corporation names held in the registry.
			HRTools.GetHRSupportWS().PerformUpdate((string)HRAppCtrl.registry["core/userName"], (string)HRAppCtrl.registry["core/corpName"]);
		}
		private void importDB_Click(object sender, System.EventArgs e)
		{
			// Only null or empty text is rejected; a name made of spaces passes.
			if((importCorpName.Text == null) ||
				(importCorpName.Text == ""))
			{
				HRLogger.GUIInfo("Please enter a valid corporation name", "Input error");
				return;
			}
			// A different corporation is refused if it already has any "Authorisation" element
			// files. Importing into the current corporation skips this check and adds to its data.
			if(importCorpName.Text != (string) HRAppCtrl.registry["core/corpName"])
			{
				if(HRTools.GetHRElemFactoryWS().GetElementFilesFromMetaUI("Authorisation", importCorpName.Text).Length > 0)
				{
					HRLogger.GUIInfo("This Corp already exists... Choose another", "Choose other Corp");
					return;
				}
			}
			try
			{
				// The dialog only locates the export folder, for example one holding "export.db"
				// written by Export DB. The file is opened and closed but never read.
				OpenFileDialog saveFileDialog = new OpenFileDialog();
				saveFileDialog.FileName = "export.db";
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				System.IO.Stream openFileStream = saveFileDialog.OpenFile();
				openFileStream.Close();
				string directoryPath = HRTools.GetFilePath(saveFileDialog.FileName);
				//Read all XML files from specified directory
				string[] xmlFiles = Directory.GetFiles(directoryPath, "*.xml");
				long[] oldIDs = new long[xmlFiles.Length];
				int i;
				//Get all old IDs and old name into relevant arrays
				for(i = 0; i < xmlFiles.Length; i++)
				{
					oldIDs[i] = HRTools.GetIDFromUI(xmlFiles[i]);
				}
				// Array.Sort(keys, items) reorders xmlFiles together with oldIDs. For example,
				// files with IDs 12 and 5 are processed as 5, then 12.
				Array.Sort(oldIDs, xmlFiles);
				string[] oldNames = new string[xmlFiles.Length];
				string[] tobeNames = new string[xmlFiles.Length];
				// new names of elements have to be created first
				int j;
				// have to load name from the file themselves
				for(j = 0; j < oldNames.Length; j++)
				{
					HRElementImpl xe = new HRElementImpl();
					xe.Load(HRTools.GetFileWithoutExtension(xmlFiles[j]), true, true);
					// Removes directoryPath and one separator, leaving the bare name that export
					// used as the element ID.
					oldNames[j] = HRTools.GetFileWithoutExtension(xmlFiles[j]).Substring(directoryPath.Length + 1);
					// A new element is created for every file before any file is rewritten, so the
					// full old-to-new mapping exists for RemapLNs. tobeNames[j] pairs with
					// oldNames[j].
					tobeNames[j] = HRTools.GetHRElemFactoryWS().CreateElement(xe.GetMetaElementName(),xe.GetEntryValueAt("HRE/Common/CreatedBy"),
								(string)HRAppCtrl.registry["core/corpName"], null);
				}
				int k;
				for(k = 0; k < xmlFiles.Length; k++)
				{
					HRElementImpl xe = new HRElementImpl();
					xe.Load(HRTools.GetFileWithoutExtension(xmlFiles[k]), true, true);
					List<string[]> attachments = new List<string[]>();
					// The AttachmentList entry holds the attachment count. A non-numeric value
					// makes int.Parse throw FormatException, which the catch below does not
					// handle.
					int attachmentCount = int.Parse(xe.GetEntryValueAt("HRE/Common/AttachmentList"));
					int l;
					for(l = 0; l < attachmentCount; l++)
					{
						string originalName = xe.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + l + "/OriginalName");
						string originalID = xe.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + l + "/AttachmentName");
						attachments.Add(new string[]{originalName, originalID});
					}
					// Rewrites every link naming an old element to the matching new name, using
					// the two parallel arrays.
					xe.RemapLNs(oldNames, tobeNames);
					string elementID =tobeNames[k];
					xe.SetXMLFileName(HRTools.GetINFromUI(elementID));
					// assign to a corporation
					xe.SetEntryValueAtForce("HRE/Common/Corp", importCorpName.Text);
					// The element is saved once here and again after the attachment loop, which
					// rewrites AttachmentName entries.
					HRTools.GetHRElemFactoryWS().SaveElementUI(xe.GetEntryValueAt("HRE/Common/CreatedBy"), elementID, xe.SerialiseHRElementImpl(), null);
					int m;
					for(m = 0; m < attachments.Count; m++)
					{
						// Uses the same pattern as export. For example, old name "E1" and
						// attachment "x.att" give "<dir>\E1_x.att".
						string inputFileName = directoryPath + Path.DirectorySeparatorChar + oldNames[k] + "_" + attachments[m][1];
						// A name that resolves outside the folder, such as one containing "..\",
						// is skipped. Its entry keeps the old AttachmentName.
						if(!IsInsideFolder(directoryPath, inputFileName))
						{
							continue;
						}
						byte[] inputBytes = HRTools.LoadFile(inputFileName);
						// The new name is built from the new element and the index, for example
						// "<IN>_Attachment_0.att". Data is compressed before upload, mirroring the
						// decompression in export.
						string outputInName = HRTools.GetINFromUI(elementID) + "_Attachment_" + m + ".att";
						xe.SetEntryValueAt("HRE/Common/AttachmentList/Attachment" + m + "/AttachmentName", outputInName);
						HRTools.GetHRElemFactoryWS().AddAttachment(outputInName, HRTools.CompressData(inputBytes));
					}
					HRTools.GetHRElemFactoryWS().SaveElementUI(xe.GetEntryValueAt("HRE/Common/CreatedBy"), elementID, xe.SerialiseHRElementImpl(), null);
				}	
			}
			catch (System.Security.SecurityException se)
			{
				// A SecurityException is shown in a UsingCAS dialog with the exception text
				// appended.
				HRDialogForm usingCAS = new UsingCAS();
				usingCAS.hrMessage.Text += se.ToString();
				usingCAS.HRShowDialog();
				return;
			}
		}
		
		private void exportDB_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.FileName = "export.db";
				if (saveFileDialog.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				System.IO.Stream saveFileStream = saveFileDialog.OpenFile();
				saveFileStream.Close();
				string directoryPath = HRTools.GetFilePath(saveFileDialog.FileName);
				//Read all elements
				string[] elementIDs = HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(null, new string[][]{}, (string)HRAppCtrl.registry["core/corpName"]);
				int i;
				for(i = 0; i < elementIDs.Length; i++)
				{
					HRElementImpl ei = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elementIDs[i]));
					// don't include the "DataUpdate elements
					if(ei.GetMetaElementName() == "DataUpdate")  continue;
					// History is removed from the loaded copy before it is written, so exported
					// XML carries no history.
					ei.DeleteHistory("exportDB_Click", 0);
					// The file name is the element ID, which import later reads back with
					// GetIDFromUI.
					ei.SaveExport(directoryPath + Path.DirectorySeparatorChar + elementIDs[i] + ".xml");
					int attachmentCount = int.Parse(ei.GetEntryValueAt("HRE/Common/AttachmentList"));
					int j;
					for(j = 0; j < attachmentCount; j++)
					{
						string originalName = ei.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/OriginalName");
						string outputName = ei.GetEntryValueAt("HRE/Common/AttachmentList/Attachment" + j + "/AttachmentName");
						string outputFileName = directoryPath + Path.DirectorySeparatorChar + elementIDs[i] + "_" + outputName;
						if(!IsInsideFolder(directoryPath, outputFileName))
						{
							continue;
						}
						// Attachments are stored compressed and written to disk decompressed.
						byte[] outputBytes = HRTools.DecompressData(HRTools.GetHRElemFactoryWS().GetAttachment(outputName));
						HRTools.SaveFile(outputFileName, outputBytes);
					}
				}
				
			}
			catch (System.Security.SecurityException se)
			{
				HRDialogForm usingCAS = new UsingCAS();
				usingCAS.hrMessage.Text += se.ToString();
				usingCAS.HRShowDialog();
				return;
			}
		}

		/// <summary>
		/// Tells whether filePath resolves inside baseFolder. The base always ends with a
		/// separator, so "C:\data" does not match "C:\data2\x". The comparison ignores case.
		/// </summary>
		private static bool IsInsideFolder(string baseFolder, string filePath)
		{
			string basePath = Path.GetFullPath(baseFolder + Path.DirectorySeparatorChar);
			if(!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Deletes every element of the current corporation except "DataUpdate" ones, using the
		/// same query as export. It runs as soon as the button is clicked.
		/// </summary>
		private void deleteDB_Click(object sender, System.EventArgs e)
		{
			string[] elementIDs = HRTools.GetHRElemFactoryWS().GetElementFilesContainingEntryUI2(null, new string[][]{}, (string)HRAppCtrl.registry["core/corpName"]);
			int i;
			for(i = 0; i < elementIDs.Length; i++)
			{
				HRElementImpl ei = new HRElementImpl(HRTools.GetHRElemFactoryWS().GetElementUI(elementIDs[i]));
				// don't delete the "DataUpdate" elements
				if(ei.GetMetaElementName() == "DataUpdate")  continue;
				HRTools.GetHRElemFactoryWS().DeleteElementUI(elementIDs[i]);
			}
		}
		/// <summary>
		/// Disposes the designer container, which owns toolTip1 and imageList1, then the base
		/// control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUI));
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.updateDB = new System.Windows.Forms.Button();
            this.exportDB = new System.Windows.Forms.Button();
            this.importDB = new System.Windows.Forms.Button();
            this.deleteDB = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.importCorpName = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.genericEntryPanel.SuspendLayout();
            this.customOrGenericPanel.SuspendLayout();
            this.rootPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.SuspendLayout();
            // 
            // genericEntryPanel
            // 
            this.genericEntryPanel.Controls.Add(this.panel7);
            this.genericEntryPanel.Controls.Add(this.panel6);
            this.genericEntryPanel.Controls.Add(this.panel8);
            this.genericEntryPanel.Size = new System.Drawing.Size(931, 245);
            // 
            // customEntryPanel
            // 
            this.customEntryPanel.Location = new System.Drawing.Point(0, 245);
            this.customEntryPanel.Size = new System.Drawing.Size(931, 154);
            // 
            // customOrGenericPanel
            // 
            this.customOrGenericPanel.Size = new System.Drawing.Size(931, 399);
            // 
            // rootPanel
            // 
            this.rootPanel.AutoScrollMinSize = new System.Drawing.Size(0, 591);
            this.rootPanel.Size = new System.Drawing.Size(931, 591);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10, 0, 10, 10);
            this.panel2.Size = new System.Drawing.Size(707, 444);
            this.panel2.TabIndex = 4;
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "a2im_database_1.png");
            this.imageList1.Images.SetKeyName(1, "a2im_database_2.png");
            this.imageList1.Images.SetKeyName(2, "a2im_core_delete.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 17);
            this.label1.TabIndex = 12;
            this.label1.Text = "Add or remove a user (then select authorisations in the table)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(266, 17);
            this.label2.TabIndex = 10;
            this.label2.Text = "Enter authorisation levels for each plugin";
            // 
            // updateDB
            // 
            this.updateDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.updateDB.Location = new System.Drawing.Point(160, 60);
            this.updateDB.Name = "updateDB";
            this.updateDB.Size = new System.Drawing.Size(210, 26);
            this.updateDB.TabIndex = 0;
            this.updateDB.Text = "Update DB";
            this.updateDB.UseVisualStyleBackColor = true;
            this.updateDB.Click += new System.EventHandler(this.updateDB_Click);
            // 
            // exportDB
            // 
            this.exportDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.exportDB.ImageKey = "a2im_database_2.png";
            this.exportDB.ImageList = this.imageList1;
            this.exportDB.Location = new System.Drawing.Point(240, 10);
            this.exportDB.Name = "exportDB";
            this.exportDB.Size = new System.Drawing.Size(210, 26);
            this.exportDB.TabIndex = 1;
            this.exportDB.Text = "Export DB";
            this.exportDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.exportDB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.exportDB.UseVisualStyleBackColor = true;
            this.exportDB.Click += new System.EventHandler(this.exportDB_Click);
            // 
            // importDB
            // 
            this.importDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.importDB.ImageKey = "a2im_database_1.png";
            this.importDB.ImageList = this.imageList1;
            this.importDB.Location = new System.Drawing.Point(10, 10);
            this.importDB.Name = "importDB";
            this.importDB.Size = new System.Drawing.Size(210, 26);
            this.importDB.TabIndex = 2;
            this.importDB.Text = "Import DB";
            this.importDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.importDB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.importDB.UseVisualStyleBackColor = true;
            this.importDB.Click += new System.EventHandler(this.importDB_Click);
            // 
            // deleteDB
            // 
            this.deleteDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.deleteDB.ImageKey = "a2im_core_delete.png";
            this.deleteDB.ImageList = this.imageList1;
            this.deleteDB.Location = new System.Drawing.Point(200, 40);
            this.deleteDB.Name = "deleteDB";
            this.deleteDB.Size = new System.Drawing.Size(210, 26);
            this.deleteDB.TabIndex = 3;
            this.deleteDB.Text = "Delete DB";
            this.deleteDB.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.deleteDB.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.deleteDB.UseVisualStyleBackColor = true;
            this.deleteDB.Click += new System.EventHandler(this.deleteDB_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(241, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "Corporation name to use for import";
            // 
            // importCorpName
            // 
            this.importCorpName.Location = new System.Drawing.Point(270, 50);
            this.importCorpName.Name = "importCorpName";
            this.importCorpName.Size = new System.Drawing.Size(180, 24);
            this.importCorpName.TabIndex = 5;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.importCorpName);
            this.panel3.Controls.Add(this.exportDB);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.importDB);
            this.panel3.Location = new System.Drawing.Point(10, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(460, 90);
            this.panel3.TabIndex = 6;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.deleteDB);
            this.panel4.Location = new System.Drawing.Point(10, 10);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(420, 80);
            this.panel4.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 10);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(398, 18);
            this.label4.TabIndex = 4;
            this.label4.Text = "CAUTION : \"Delete DB\" will delete the corporation database";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(360, 40);
            this.label6.TabIndex = 8;
            this.label6.Text = "This function should never need using (because updates are done automatically on" +
    " log in)";
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.label6);
            this.panel5.Controls.Add(this.updateDB);
            this.panel5.Location = new System.Drawing.Point(50, 100);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(380, 100);
            this.panel5.TabIndex = 9;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel3);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(11, 60);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(479, 174);
            this.panel6.TabIndex = 10;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.panel4);
            this.panel7.Controls.Add(this.panel5);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(480, 60);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(440, 174);
            this.panel7.TabIndex = 11;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.label7);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(11, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(909, 60);
            this.panel8.TabIndex = 12;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(10, 10);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(920, 40);
            this.label7.TabIndex = 0;
            this.label7.Text = "CAUTION : All these functions (in particular \"import\" and \"delete\") should be wel" +
    "l understood before being used. It is advised to experiment with them with a \"f" +
    "ake\" corporation";
            // 
            // GUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(931, 629);
            this.Name = "GUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Data Update";
            this.genericEntryPanel.ResumeLayout(false);
            this.customOrGenericPanel.ResumeLayout(false);
            this.rootPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
