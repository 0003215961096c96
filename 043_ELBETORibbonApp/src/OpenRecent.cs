/*
 * A user control that lists recently used document paths, keeps the list ordered most recent
 * first, saves and loads it as XML, and raises RecentItemClicked when the user picks an entry.
 * Every change to the list is followed by ReloadRecentList. That method rebuilds the list box
 * items with the selection handler detached, so rebuilding raises no click. Load and Save report
 * most failures in a message box and return false rather than throwing. The exception is a failure
 * while retrying a save after creating a missing directory, which propagates.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace ELBETO.RibbonApp
{
	public class OpenRecentControl : DevExpress.XtraEditors.XtraUserControl
	{
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.ImageListBoxControl recentItemsListBox;
		private DevExpress.XtraEditors.GroupControl groupControl1;

		/// <summary>
		/// Fired when an item is clicked in the RecentItemsList. The RecentItemClicked will be the path
		/// of the recently used item in the list.
		/// </summary>
		public event EventHandler<RecentItemClickedEventArgs> RecentItemClicked;

		/// <summary>
		/// Entries are matched by their Path string, not by reference.
		/// </summary>
		List<RecentDocument> _recentDocuments = new List<RecentDocument>();

		public OpenRecentControl()
		{
			InitializeComponent();
			this.groupControl1.Text = ELBETO.RibbonApp.Properties.Resources.RecentTemplateGroupText;
		}

		/// <summary>
		/// Re-reads the localized caption whenever the application's culture has changed since the
		/// last invalidation.
		/// </summary>
		protected override void OnInvalidated(System.Windows.Forms.InvalidateEventArgs e)
		{
			if (ELBETO.RibbonApp.Properties.Resources.Culture != System.Windows.Forms.Application.CurrentCulture)
			{
				ELBETO.RibbonApp.Properties.Resources.Culture = System.Windows.Forms.Application.CurrentCulture;
				this.groupControl1.Text = ELBETO.RibbonApp.Properties.Resources.RecentTemplateGroupText;
			}
			base.OnInvalidated(e);
		}

		public List<RecentDocument> RecentDocuments
		{
			get { return _recentDocuments; }
			// Stores the given list itself rather than a copy, then rebuilds the display.
			set
			{
				_recentDocuments = value;
				ReloadRecentList();
			}
		}

		private void ReloadRecentList()
		{
			// Detaches the handler so that clearing and refilling the items does not fire
			// RecentItemClicked.
			this.recentItemsListBox.SelectedIndexChanged -= new System.EventHandler(this.recentItemsListBox_SelectedIndexChanged);
			this.recentItemsListBox.Items.Clear();
			foreach (RecentDocument doc in _recentDocuments)
			{
				this.recentItemsListBox.Items.Add(doc.Path);
			}
			// Leaves nothing selected, so the user's next pick raises a selection change.
			this.recentItemsListBox.SelectedIndex = -1;
			this.recentItemsListBox.SelectedIndexChanged += new System.EventHandler(this.recentItemsListBox_SelectedIndexChanged);
		}

		/// <summary>
		/// Example: [b, a, c] plus a first removes the existing a to give [b, c], then inserts at
		/// the front to give [a, b, c], so a path is never listed twice.
		/// </summary>
		public void AddRecentItem(RecentDocument recentItem)
		{
			RemoveRecentItemInternal(recentItem);
			RecentDocuments.Insert(0, recentItem);
			ReloadRecentList();
		}

		public void RenameRecentItem(RecentDocument oldDocument, RecentDocument newDocument)
		{
			// Matches the old entry by an exact, case-sensitive Path comparison. If nothing
			// matches, the list is unchanged but the display is still rebuilt.
			int index = RecentDocuments.FindIndex(doc => doc.Path.Equals(oldDocument.Path));
			if (index >= 0)
			{
				RecentDocuments[index] = newDocument;
			}
			ReloadRecentList();
		}

		public void RemoveRecentItem(RecentDocument recentItem)
		{
			RemoveRecentItemInternal(recentItem);
			ReloadRecentList();
		}

		private void RemoveRecentItemInternal(RecentDocument recentItem)
		{
			// Removes only the first entry with the same Path.
			RecentDocument docFound = RecentDocuments.Find(doc => doc.Path.Equals(recentItem.Path));
			if (docFound != null)
				RecentDocuments.Remove(docFound);
		}

		public bool Load(string path)
		{
			return Load(path, null);
		}

		/// <summary>
		/// A missing file returns false without a message; open or read errors are shown in a
		/// message box.
		/// </summary>
		public bool Load(string path, List<string> templateNameList)
		{
			bool returnValue = false;

			try
			{
				if (File.Exists(path))
				{
					using (FileStream stream = File.OpenRead(path))
					{
						returnValue = Load(stream, templateNameList);
						stream.Close();
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(String.Format("Error: unable to open \"{0}\" for reading.\n{1}", path, e.Message));
			}

			return returnValue;
		}

		public bool Load(Stream stream)
		{
			return Load(stream, null);
		}

		/// <summary>
		/// The stream must hold an XML-serialized List&lt;RecentDocument&gt;. Any deserialization
		/// error is shown and returns false, leaving the current list in place.
		/// </summary>
		public bool Load(Stream stream, List<string> templateNameList)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));

			try
			{
				List<RecentDocument> list = (List<RecentDocument>)serializer.Deserialize(stream);

				// When a name list is given, only entries whose Path appears in it are kept, in
				// the order they have in the stream.
				if (templateNameList != null)
				{
					List<RecentDocument> docList = new List<RecentDocument>(list.Count);
					foreach (RecentDocument doc in list)
					{
						if (templateNameList.Contains(doc.Path))
						{
							docList.Add(doc);
						}
					}
					RecentDocuments = docList;
				}
				else
				{
					RecentDocuments = list;
				}
				return true;
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: unable to deserialize \"Open Recent\" items.\n" + e.Message);
				return false;
			}
		}

		/// <summary>
		/// FileMode.Create truncates an existing file. Other errors are shown in a message box and
		/// return false.
		/// </summary>
		public bool Save(string path)
		{
			bool returnValue = false;
			try
			{
				using (FileStream stream = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					returnValue = Save(stream);
					stream.Close();
				}
			}
			catch (DirectoryNotFoundException)
			{
				try
				{
					System.IO.Directory.CreateDirectory((new FileInfo(path)).DirectoryName);
					returnValue = Save(path);
				}
				catch (Exception)
				{
					throw;
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(String.Format("Error: unable to open \"{0}\" for writing.\n{1}", path, e.Message));
			}

			return returnValue;
		}

		/// <summary>
		/// Writes the current list as XML at the stream's current position; on failure it shows the
		/// error and returns false.
		/// </summary>
		public bool Save(Stream stream)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(List<RecentDocument>));
			try
			{
				serializer.Serialize(stream, RecentDocuments);
				return true;
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error: unable to serialize \"Open Recent\" items.\n" + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Resetting the index to -1 after raising the event fires this handler again, but
		/// SelectedItem is then null, so no second event follows; it also lets the same entry be
		/// picked again.
		/// </summary>
		private void recentItemsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (RecentItemClicked != null && recentItemsListBox.SelectedItem != null)
			{
				// The items are the path strings added in ReloadRecentList, so the selected value
				// is the document path.
				RecentItemClicked(this, new RecentItemClickedEventArgs(recentItemsListBox.SelectedValue as string));
				recentItemsListBox.SelectedIndex = -1;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.recentItemsListBox = new DevExpress.XtraEditors.ImageListBoxControl();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)(this.recentItemsListBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// recentItemsListBox
			// 
			this.recentItemsListBox.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
			this.recentItemsListBox.Appearance.Options.UseBackColor = true;
			this.recentItemsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.recentItemsListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
			this.recentItemsListBox.HotTrackItems = true;
			this.recentItemsListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
			this.recentItemsListBox.Location = new System.Drawing.Point(2, 20);
			this.recentItemsListBox.Name = "recentItemsListBox";
			this.recentItemsListBox.Size = new System.Drawing.Size(249, 259);
			this.recentItemsListBox.TabIndex = 0;
			this.recentItemsListBox.SelectedIndexChanged += new System.EventHandler(this.recentItemsListBox_SelectedIndexChanged);
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.recentItemsListBox);
			this.groupControl1.DataBindings.Add(new System.Windows.Forms.Binding("Text", ELBETO.RibbonApp.Properties.Settings.Default, "RecentTemplateGroupText", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupControl1.Location = new System.Drawing.Point(0, 0);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(253, 281);
			this.groupControl1.TabIndex = 1;
			this.groupControl1.Text = "Recent Templates";
			// 
			// OpenRecentControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl1);
			this.Name = "OpenRecentControl";
			this.Size = new System.Drawing.Size(253, 281);
			((System.ComponentModel.ISupportInitialize)(this.recentItemsListBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// XmlSerializer needs the public parameterless constructor and the public read/write Path
	/// property to round-trip entries.
	/// </summary>
	[Serializable()]
	public class RecentDocument
	{
		private string _path = "";

		public string Path
		{
			get { return this._path; }
			set { this._path = value; }
		}

		public RecentDocument()
		{ }

		public RecentDocument(string path)
		{
			this.Path = path;
		}
	}

	/// <summary>
	/// Carries the path of the entry the user picked.
	/// </summary>
	public class RecentItemClickedEventArgs : EventArgs
	{
		public String RecentDocPath;

		public RecentItemClickedEventArgs(String recentDocPath)
		{
			RecentDocPath = recentDocPath;
		}
	}
}
