/*
 * Shows the folders of one remote device's file system, chosen by the MAC property, filtered by
 * category, and lets the user create or rename them. The list is refilled from the device on load,
 * on a category change and on the refresh button, and each item keeps its folder object in Tag for
 * renaming. Create and rename do not refill the list, and an empty MAC leaves it untouched.
 */
using Evbeto.AIP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AoComponents.Views
{
    public partial class DirectoriosRemotosView : Form
    {
        public DirectoriosRemotosView()
        {
            InitializeComponent();
        }

        public string MAC { get; set; }

        IDeviceFileSystem DeviceFileSystem
        {
            get
            {
                // Looked up again on every access with the current MAC, so each call reaches
                // whichever device MAC names at that moment.
                return AipServiceHub.Instance.DeviceControl.DeviceFileSystem(MAC);
            }
        }

        private void DirectoriosRemotosView_Load(object sender, EventArgs e)
        {
            // The category is passed directly because the combo box has no data source yet, so
            // RefreshFolderList's cast of SelectedValue could not be used here.
            FillFolderList(FileCategory.BackgroundMusic);

            var categories = new Helpers.BindableValueList<FileCategory>();
            categories.Add("Musica de fondo", FileCategory.BackgroundMusic);
            categories.Add("Contenidos", FileCategory.SpecialContents);

            _categoryFilter.DisplayMember = "Text";
            _categoryFilter.ValueMember = "Value";
            _categoryFilter.DataSource = categories.List;
            _categoryFilter.SelectedValue = FileCategory.BackgroundMusic;
        }

        private void FillFolderList(FileCategory category)
        {
            if (String.IsNullOrEmpty(MAC))
                return;

            var items = DeviceFileSystem.Folders
                             .Where(f => f.Category == category)
                             .Select(f => new ListViewItem(f.Name) { Tag = f });

            // Emptied first so that no folders from a previously shown category remain.
            _folderList.Clear();
            _folderList.Items.AddRange(items.ToArray());
        }

        private void _categoryFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshFolderList();
        }

        private void _btCreateFolder_Click(object sender, EventArgs e)
        {
            var cDialogs = TelveRel.IocContainer.Current.Resolve<UI.Dialogs.ICommonDialogs>();

            var name = AskUserForName("Create directorio");

            // AskUserForName returns its empty default on cancel or empty input, so no folder is
            // created then.
            if (String.IsNullOrEmpty(name))
                return;

            DeviceFileSystem.CreateFolder(name, (FileCategory)_categoryFilter.SelectedValue);
        }

        string AskUserForName(string title, string data = "")
        {
            using (var d = TelveRel.IocContainer.Current
                                .Resolve<UI.Dialogs.ICommonDialogs>()
                                .GetTextInput())
            {
                d.Title = title;
                d.Data = data;
                d.Show();

                // On cancel or empty input the starting data comes back unchanged, which callers
                // read as "no change".
                if (d.DialogResult != true)
                    return data;
                if (d.Data == "")
                    return data;

                return d.Data;
            }
        }

        private void _btUpdate_Click(object sender, EventArgs e)
        {
            RefreshFolderList();
        }

        private void RefreshFolderList()
        {
            var categoryFilter = (FileCategory)_categoryFilter.SelectedValue;
            FillFolderList(categoryFilter);
        }

        private void _folderList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var item = _folderList.SelectedItems.Cast<ListViewItem>().FirstOrDefault();

            if (item == null)
                return;

            var folder = (IRemoteFolder)item.Tag;

            var newName = AskUserForName("Cambiar nombre", folder.Name);

            // A cancelled dialog returns folder.Name itself, so nothing is sent to the device.
            if (folder.Name == newName)
                return;

            // The filter's category matches the shown items, because changing the filter refills
            // the list.
            DeviceFileSystem.RenameFolder(folder.Name, newName, (FileCategory)_categoryFilter.SelectedValue);
        }

        private void _btCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
