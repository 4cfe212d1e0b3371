using System.ComponentModel;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Styling;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using Ursa.Controls;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    private ProjectEditPageViewModel? _viewModel;
    private NativeWebView? _descriptionPreview;

    /// <summary>
    /// Hands the code-built templates to the named controls (XAML cannot reach them) and the
    /// pickers and download to the view model.
    /// </summary>
    private void WireTemplatesAndCallbacks()
    {
        CategoriesComboBox.ItemTemplate = IndentedIconItemTemplate;
        CategoriesComboBox.SelectedItemTemplate = IconItemTemplate;
        var itemTheme = new ControlTheme(typeof(MultiComboBoxItem))
        {
            BasedOn = Application.Current?.FindResource(typeof(MultiComboBoxItem)) as ControlTheme
        };
        // Each category item is enabled only while its IsSelectable is true. BasedOn keeps the
        // default item look, and is null when no default theme resource is found.
        itemTheme.Setters.Add(new Setter(IsEnabledProperty, new Binding("IsSelectable")));
        CategoriesComboBox.ItemContainerTheme = itemTheme;
        RequiredTierComboBox.ItemTemplate = BadgeItemTemplate;
        RequiredTierComboBox.SelectionBoxItemTemplate = new FuncDataTemplate<object>((_, _) => (Control)SelectionTemplates.BuildTierSelectionBox(null!));
        LicenseComboBox.ItemTemplate = new FuncDataTemplate<object>((_, _) => (Control)SelectionTemplates.BuildLicenseItem(null!));
        LicenseComboBox.SelectionBoxItemTemplate = new FuncDataTemplate<object>((_, _) => (Control)SelectionTemplates.BuildLicenseSelectionBox(null!));
        DependenciesList.ItemsPanel = new FuncTemplate<Panel?>(() => (Panel)SelectionTemplates.BuildDependenciesPanel(null!));
        DependenciesList.ItemTemplate = new FuncDataTemplate<object>((_, _) => BuildDependencyCard());
        DependencySearchResultsList.ItemTemplate = new FuncDataTemplate<object>((_, _) => BuildDependencyResultRow());
        ReleasesList.ItemTemplate = new FuncDataTemplate<object>((_, _) => BuildReleaseRow());
        // Call this once; each call adds another DataContextChanged handler.
        DataContextChanged += (_, _) => OnDataContextChanged();
    }

    private void OnDataContextChanged()
    {
        // Unsubscribe from the old view model so it stops driving this page's preview.
        if (_viewModel is not null)
            _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
        _viewModel = DataContext as ProjectEditPageViewModel;
        if (_viewModel is null)
            return;
        _viewModel.PropertyChanged += OnViewModelPropertyChanged;
        _viewModel.PickLogoFunc = () => ImagePicker.PickLogoAsync(this);
        _viewModel.PickScreenshotsFunc = () => ImagePicker.PickScreenshotsAsync(this);
        _viewModel.DownloadReleaseFunc = DownloadReleaseAsync;
    }

    private async Task DownloadReleaseAsync(Release release)
    {
        var url = CdnService.Resolve(release.UploadPath);
        // Without a resolvable URL or a download service, no save dialog is shown.
        if (url is null || _viewModel?.DownloadService is not { } downloads)
            return;
        var path = await ImagePicker.PickZipSavePathAsync(this, Path.GetFileName(release.UploadPath!));
        if (path is not null)
            downloads.StartDownload(url, path);
    }

    private void OnViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(ProjectEditPageViewModel.DescriptionPreviewHtml) or nameof(ProjectEditPageViewModel.IsDescriptionPreviewActive)
            && _viewModel is { IsDescriptionPreviewActive: true } vm)
        {
            // The web view is made on first use, so the page works where no web engine is present.
            _descriptionPreview ??= new NativeWebView();
            // The parent check stops a second add when the preview is shown again.
            if (_descriptionPreview.Parent is null)
                DescriptionPreviewHost.Children.Add(_descriptionPreview);
            _descriptionPreview.NavigateToString(vm.DescriptionPreviewHtml);
        }
    }

    private void OnScreenshotPreviewPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        if (sender is Control { DataContext: ScreenshotRowViewModel row })
            _viewModel?.OpenScreenshotViewer(row);
    }

    /// <summary>Near the bottom of the Releases tab, a downward wheel tick loads more rows or shows the end hint.</summary>
    private void OnPagePointerWheelChanged(object? sender, PointerWheelEventArgs e)
    {
        // A negative Delta.Y is a downward tick; upward ticks never load.
        if (sender is not ScrollViewer scrollViewer || _viewModel is not { IsReleasesActive: true } vm || e.Delta.Y >= 0)
            return;
        var distanceFromBottom = scrollViewer.Extent.Height - scrollViewer.Viewport.Height - scrollViewer.Offset.Y;
        // For example, extent 2000, viewport 600 and offset 1360 leave 40, which is within 48, so
        // more rows load.
        if (distanceFromBottom > 48)
            return;
        if (vm.CanLoadMoreReleases)
            _ = vm.LoadMoreReleasesAsync();
        else if (distanceFromBottom <= 1 && vm.IsReleaseListComplete)
            _ = vm.ShowReleaseEndHintAsync();
    }
}
