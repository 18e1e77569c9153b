// Stand-in for the tree view of the Telerik.Windows.Controls library, which no package registry
// here serves. It holds only what WpfApplication1 calls, built on WPF's own TreeView.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }

    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}

namespace Telerik.Windows.Controls
{
    public class RadTreeView : TreeView
    {
        public static readonly RoutedEvent PreviewSelectedEvent = EventManager.RegisterRoutedEvent(
            "PreviewSelected", RoutingStrategy.Tunnel, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public static readonly RoutedEvent LoadOnDemandEvent = EventManager.RegisterRoutedEvent(
            "LoadOnDemand", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        // Raised before an item is selected, with its container as OriginalSource; marking it
        // handled cancels the selection.
        public event RadRoutedEventHandler PreviewSelected
        {
            add { this.AddHandler(PreviewSelectedEvent, value); }
            remove { this.RemoveHandler(PreviewSelectedEvent, value); }
        }

        // Raised when an item without children is expanded, with its container as OriginalSource.
        public event RadRoutedEventHandler LoadOnDemand
        {
            add { this.AddHandler(LoadOnDemandEvent, value); }
            remove { this.RemoveHandler(LoadOnDemandEvent, value); }
        }

        public bool IsLoadOnDemandEnabled { get; set; }

        // The container that shows the item at any depth, null when none exists.
        public RadTreeViewItem ContainerFromItemRecursive(object item)
        {
            return FindContainer(this, item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        internal static RadTreeViewItem FindContainer(ItemsControl parent, object item)
        {
            RadTreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(item) as RadTreeViewItem;
            for (int i = 0; container == null && i < parent.Items.Count; i++)
            {
                ItemsControl child = parent.ItemContainerGenerator.ContainerFromIndex(i) as ItemsControl;
                if (child != null)
                {
                    container = FindContainer(child, item);
                }
            }
            return container;
        }
    }

    public class RadTreeViewItem : TreeViewItem
    {
        static RadTreeViewItem()
        {
            TreeViewItem.IsSelectedProperty.OverrideMetadata(typeof(RadTreeViewItem), new FrameworkPropertyMetadata(null, CoerceIsSelected));
            TreeViewItem.IsExpandedProperty.OverrideMetadata(typeof(RadTreeViewItem), new FrameworkPropertyMetadata(null, CoerceIsExpanded));
        }

        // The data item that this container shows.
        public object Item
        {
            get
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
                return owner != null ? owner.ItemContainerGenerator.ItemFromContainer(this) : null;
            }
        }

        private RadTreeView ParentTree
        {
            get
            {
                ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(this);
                while (parent is RadTreeViewItem)
                {
                    parent = ItemsControl.ItemsControlFromItemContainer(parent);
                }
                return parent as RadTreeView;
            }
        }

        private bool LoadsOnDemand
        {
            get
            {
                RadTreeView tree = this.ParentTree;
                return tree != null && tree.IsLoadOnDemandEnabled;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template hides the arrow while the item has no children; a local value outranks
            // that trigger, so an item whose children load on demand can still be expanded.
            UIElement expander = this.GetTemplateChild("Expander") as UIElement;
            if (expander != null && this.LoadsOnDemand)
            {
                expander.Visibility = Visibility.Visible;
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);
            if (!this.HasItems && this.LoadsOnDemand)
            {
                this.RaiseEvent(new RadRoutedEventArgs(RadTreeView.LoadOnDemandEvent, this));
            }
        }

        // TreeViewItem selects the item that gets the focus without going through IsSelected: ask
        // through IsSelected first, and let an item that stays unselected take only the focus.
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            if (this.TrySelect())
            {
                base.OnGotFocus(e);
                return;
            }
            if (this.IsKeyboardFocused)
            {
                this.BringIntoView();
            }
            this.RaiseEvent(e);
        }

        // A click on a focused item that is not selected selects it the same way; when that is
        // cancelled, only the double click that toggles the item stays.
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (!e.Handled && this.IsEnabled && this.IsFocused && !this.TrySelect())
            {
                if (e.ClickCount % 2 == 0)
                {
                    this.SetCurrentValue(TreeViewItem.IsExpandedProperty, !this.IsExpanded);
                }
                e.Handled = true;
                return;
            }
            base.OnMouseLeftButtonDown(e);
        }

        private bool TrySelect()
        {
            if (!this.IsSelected)
            {
                this.SetCurrentValue(TreeViewItem.IsSelectedProperty, true);
            }
            return this.IsSelected;
        }

        // Raises PreviewSelected before the item becomes selected; a handled event keeps it unselected.
        private static object CoerceIsSelected(DependencyObject d, object value)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            if ((bool)value && !item.IsSelected)
            {
                RadRoutedEventArgs args = new RadRoutedEventArgs(RadTreeView.PreviewSelectedEvent, item);
                item.RaiseEvent(args);
                return !args.Handled;
            }
            return value;
        }

        // Collapsing an item moves a selection inside it onto the item: ask for that first, and
        // clear the inner selection when it is cancelled.
        private static object CoerceIsExpanded(DependencyObject d, object value)
        {
            RadTreeViewItem item = (RadTreeViewItem)d;
            RadTreeView tree = item.ParentTree;
            if (!(bool)value && item.IsExpanded && tree != null && tree.SelectedItem != null)
            {
                RadTreeViewItem selected = RadTreeView.FindContainer(item, tree.SelectedItem);
                if (selected != null && !item.TrySelect())
                {
                    selected.SetCurrentValue(TreeViewItem.IsSelectedProperty, false);
                }
            }
            return value;
        }
    }

    public static class VisualChildrenExtensions
    {
        // Every visual descendant of type T, depth first in visual tree order.
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
        {
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)(object)child;
                }
                foreach (T descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
