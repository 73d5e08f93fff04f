using System.ComponentModel;

namespace DorteVik
{
    /// <summary>
    /// A way of grouping the GroupListView (by area, by group, or all together), listed in its
    /// combo by Caption. A new Caption reaches the combo through PropertyChanged.
    /// </summary>
    public class GroupListViewGroupType : INotifyPropertyChanged
    {
        private string _caption;

        public GroupListViewGroupType(string nombre, string caption)
        {
            Nombre = nombre;
            _caption = caption;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Nombre { get; }

        public string Caption
        {
            get { return _caption; }
            set
            {
                if (_caption == value) return;
                _caption = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Caption"));
            }
        }
    }
}
