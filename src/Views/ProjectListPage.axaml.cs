/*
 * On downward wheel scrolling near the list's bottom, asks the view model to load more projects,
 * or shows an end hint once none remain.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class ProjectListPage : UserControl
{
    public ProjectListPage()
    {
        InitializeComponent();
    }

    private void OnProjectsPointerWheelChanged(object? sender, PointerWheelEventArgs e)
    {
        if (sender is not ScrollViewer scrollViewer
            || DataContext is not ProjectListPageViewModel vm
            || e.Delta.Y >= 0)
            return;

        // Example: extent 1000, viewport 400 and offset 560 give 40, which is inside the 48-pixel
        // zone.
        double distanceFromBottom = scrollViewer.Extent.Height
                                    - scrollViewer.Viewport.Height
                                    - scrollViewer.Offset.Y;

        if (distanceFromBottom > 48)
            return;

        if (vm.CanLoadMoreProjects)
        {
            _ = vm.LoadMoreProjectsAsync();
            return;
        }

        // The end hint needs the list scrolled to within one pixel of the bottom.
        if (distanceFromBottom <= 1 && vm.IsProjectListComplete)
            _ = vm.ShowProjectEndHintAsync();
    }
}
