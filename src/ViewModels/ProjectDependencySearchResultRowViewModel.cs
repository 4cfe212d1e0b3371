/*
 * Wraps one dependency search result for a list row. It exposes the result's fields, add and
 * delete commands, and a logo fetched in the background. The owner supplies callbacks: add and
 * delete receive this row, and an optional predicate reports whether the dependency is already
 * added. Bindings re-read that predicate only when RefreshDependencyState raises the change.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Shared.Models;

namespace CalveTro.Creator.ViewModels;

public partial class ProjectDependencySearchResultRowViewModel : ObservableObject
{
    private readonly ProjectDependencySearchResult _result;
    private readonly Action<ProjectDependencySearchResultRowViewModel>? _add;
    private readonly Action<ProjectDependencySearchResultRowViewModel>? _delete;
    private readonly System.Func<ProjectDependencySearchResultRowViewModel, bool> _isDependencyAdded;

    [ObservableProperty]
    private Bitmap? _logoSource;

    [ObservableProperty]
    private bool _isLogoLoadFailed;

    [ObservableProperty]
    private bool _isLogoLoading;

    public ProjectDependencySearchResultRowViewModel(
        ProjectDependencySearchResult result,
        Action<ProjectDependencySearchResultRowViewModel>? add = null,
        Action<ProjectDependencySearchResultRowViewModel>? delete = null,
        Func<bool>? canDelete = null,
        System.Func<ProjectDependencySearchResultRowViewModel, bool>? isDependencyAdded = null)
    {
        _result = result;
        _add = add;
        _delete = delete;
        // Without a predicate the row always reports the dependency as not added.
        _isDependencyAdded = isDependencyAdded ?? (_ => false);
        // By default deletion is allowed whenever a delete callback exists; a supplied canDelete
        // is still combined with that null check in DeleteCommand.
        Func<bool> canDeleteDependency = canDelete ?? (() => _delete is not null);
        // A blank logo URL marks the logo as failed up front, so no fetch is started.
        IsLogoLoadFailed = string.IsNullOrWhiteSpace(result.LogoUrl);
        AddCommand = new RelayCommand(() => _add?.Invoke(this), () => _add is not null);
        DeleteCommand = new RelayCommand(
            () => _delete?.Invoke(this),
            () => _delete is not null && canDeleteDependency());

        if (!IsLogoLoadFailed)
        {
            // Started without awaiting, so the constructor returns before the logo arrives and the
            // loading flags change later.
            _ = LoadLogoAsync();
        }
    }

    public ProjectDependencySearchResult Result => _result;

    public long ProjectId => _result.ProjectId;

    public string Name => _result.Name;

    public string Author => _result.Author;

    /// <summary>
    /// An empty list becomes a single "-" placeholder, so the view always has a tag to show.
    /// </summary>
    public IReadOnlyList<string> AdaptedVersions => _result.AdaptedVersions.Count == 0
        ? ["-"]
        : _result.AdaptedVersions.Select(FormatAdaptedVersion).ToList();

    public bool CanDelete => DeleteCommand.CanExecute(null);

    public bool IsDependencyAdded => _isDependencyAdded(this);

    public IRelayCommand AddCommand { get; }

    public IRelayCommand DeleteCommand { get; }

    public void RefreshDependencyState()
    {
        OnPropertyChanged(nameof(IsDependencyAdded));
    }

    private async Task LoadLogoAsync()
    {
        IsLogoLoading = true;
        IsLogoLoadFailed = false;
        LogoSource = await ProjectListPageViewModel.LoadRemoteBitmapAsync(_result.LogoUrl);
        IsLogoLoading = false;
        // A null bitmap from the loader counts as a failed load.
        IsLogoLoadFailed = LogoSource is null;
    }

    private static string FormatAdaptedVersion(string version)
    {
        const string gameVersionPrefix = "wow_";
        // Strips the prefix case-insensitively, so "WOW_3.3" becomes "3.3"; other strings pass
        // through unchanged.
        return version.StartsWith(gameVersionPrefix, StringComparison.OrdinalIgnoreCase)
            ? version[gameVersionPrefix.Length..]
            : version;
    }
}
