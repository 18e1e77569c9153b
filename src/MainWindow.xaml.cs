/*
 * Shows a tree of DataItem nodes in a RadTreeView, where only odd-numbered items can be selected.
 * The constructor fills the root with ten items. Loading a node on demand replaces its Children
 * with ten fresh items, and the Children setter raises PropertyChanged so the tree can show the
 * new collection. A preview handler blocks selection of items that are not selectable, and a
 * button toggles the expander of the selected item's container.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace WpfApplication1
{
    public class DataItem : INotifyPropertyChanged
    {
        ObservableCollection<DataItem> children = new ObservableCollection<DataItem>();

        public string DisplayName { get; set; }

        public bool IsSelectable { get; set; }

        public ObservableCollection<DataItem> Children
        {
            get { return this.children; }
            set
            {
                // Only a different collection raises PropertyChanged; assigning the same instance
                // again does nothing.
                if (this.children != value)
                {
                    this.children = value;
                    this.OnPropertyChanged("Children");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            this.InitializeComponent();
            this.treeView1.ItemsSource = this.CreateItemsSource();
        }

        //Preview the selection
        private void RadTreeView_PreviewSelected(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            DataItem dataItem = (e.OriginalSource as RadTreeViewItem).Item as DataItem;
            // Marking the event handled when the item is not selectable is what keeps it from
            // being selected; selectable items pass through unhandled.
            e.Handled = !dataItem.IsSelectable;
        }

        // Load the items when user expands an item
        private void RadTreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            RadTreeViewItem expandedItem = e.OriginalSource as RadTreeViewItem;
            DataItem dataItem = expandedItem.Item as DataItem;
             
            // Each load replaces this node's children with a new collection of ten items, which
            // raises PropertyChanged through the setter.
            dataItem.Children = this.CreateItemsSource();
        }

        //Create new items
        private ObservableCollection<DataItem> CreateItemsSource()
        {
            ObservableCollection<DataItem> items = new ObservableCollection<DataItem>();

            for (int i = 0; i < 10; i++)
            {
                // Odd i is selectable: i = 3 gives "Item 3 [Selectable : True]", and i = 4 gives
                // "Item 4 [Selectable : False]".
                items.Add(new DataItem() { DisplayName = string.Format("Item {0} [Selectable : {1}]", i, i % 2 != 0), IsSelectable = i % 2 != 0 });
            }

            return items;
        }

        //Disable and enable the expander of the selected item
        private void DisableExpander_Click(object sender, RoutedEventArgs e)
        {
            //Only those items which are selectable can have their expander disabled
            if (this.treeView1.SelectedItem == null)
            {
                return;
            }

            RadTreeViewItem selectedContainer = this.treeView1.ContainerFromItemRecursive(this.treeView1.SelectedItem);
            if (selectedContainer != null)
            {
                // The first ToggleButton found in the container's visual tree is taken as its
                // expander, and a second click flips IsEnabled back.
                var expander = selectedContainer.ChildrenOfType<System.Windows.Controls.Primitives.ToggleButton>().FirstOrDefault();
                if (expander != null)
                {
                    expander.IsEnabled = !expander.IsEnabled;
                }
            }
        }
    }
}
