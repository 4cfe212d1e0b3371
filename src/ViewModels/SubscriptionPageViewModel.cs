/*
 * View model for a subscription-tier editing page: it mirrors the tiers held by
 * SubscriptionTierStore as editable card view models, tracks whether they differ from the last
 * store snapshot, and saves them through ApiService. Loading, refreshing and saving each read a
 * token from TokenStore, return early when it is blank, and report exceptions through
 * ShowNotification instead of rethrowing. The store's TiersChanged event rebuilds the cards and
 * clears the dirty flag. Culture changes relabel the three tabs and every card in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Services;
using CalveTro.Shared.Controls;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.ViewModels;

public partial class SubscriptionPageViewModel : ViewModelBase
{
    private readonly LocalizationService _localization = LocalizationService.Instance;
    /// <summary>
    /// Tiers as last taken from the store, sorted by TierLevel; CheckDirty compares cards against
    /// it and DiscardChanges rebuilds cards from it.
    /// </summary>
    private IReadOnlyList<SubscriptionTier> _snapshot = Array.Empty<SubscriptionTier>();

    /// <summary>
    /// Index 0, 1 or 2 selects the standard, season or subscribers tab; the three Is...TabActive
    /// flags are derived from it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsStandardTabActive))]
    [NotifyPropertyChangedFor(nameof(IsSeasonTabActive))]
    [NotifyPropertyChangedFor(nameof(IsSubscribersTabActive))]
    private int _activeTab;

    /// <summary>
    /// Disables RefreshCommand while a refresh or load runs.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    private bool _isLoading;

    /// <summary>
    /// This and IsSaving both feed CanSave, so changing either re-queries SaveCommand.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private bool _hasUnsavedChanges;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private bool _isSaving;

    public ObservableCollection<SlideTabStripItem> TabItems { get; } = new();
    public ObservableCollection<SubscriptionTierCardViewModel> Tiers { get; } = new();

    public bool IsStandardTabActive => ActiveTab == 0;
    public bool IsSeasonTabActive => ActiveTab == 1;
    public bool IsSubscribersTabActive => ActiveTab == 2;
    public bool HasTiers => Tiers.Count > 0;
    public bool HasInvalidTiers => Tiers.Any(tier => !tier.IsValid);
    /// <summary>
    /// Assigned by the view; while null, load and save errors are caught and not shown anywhere.
    /// </summary>
    public Action<string, string, NotificationType>? ShowNotification { get; set; }

    public SubscriptionPageViewModel()
    {
        _localization.CultureChanged += OnCultureChanged;
        SubscriptionTierStore.TiersChanged += OnTiersChanged;
        RebuildTabHeaders();
        // Builds cards from whatever the store already holds, which may be empty until a load
        // finishes.
        RebuildTiers();
    }

    /// <summary>
    /// Cards are not rebuilt from a return value here; they follow from the store's TiersChanged
    /// event.
    /// </summary>
    public async Task EnsureLoadedAsync()
    {
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token)) return;

        IsLoading = true;
        try
        {
            await SubscriptionTierStore.EnsureLoadedAsync(token);
        }
        catch (Exception ex)
        {
            ShowNotification?.Invoke(_localization.GetString("Subscription.Notification.LoadFailed.Title"), ex.Message, NotificationType.Error);
        }
        finally
        {
            IsLoading = false;
        }
    }

    private bool CanRefresh() => !IsLoading;

    [RelayCommand(CanExecute = nameof(CanRefresh))]
    private async Task RefreshAsync()
    {
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token)) return;
        // Local edits are dropped before reloading, so the cards match the snapshot even if the
        // refresh fails.
        DiscardChanges();
        IsLoading = true;
        try
        {
            await SubscriptionTierStore.RefreshAsync(token);
        }
        catch (Exception ex)
        {
            ShowNotification?.Invoke(_localization.GetString("Subscription.Notification.LoadFailed.Title"), ex.Message, NotificationType.Error);
        }
        finally
        {
            IsLoading = false;
        }
    }

    private void OnTiersChanged(object? sender, EventArgs e) => RebuildTiers();
    private void OnCultureChanged(object? sender, EventArgs e)
    {
        RebuildTabHeaders();
        foreach (var tier in Tiers)
            tier.RefreshLocalizedText();
    }

    private void RebuildTiers()
    {
        // Unhooks the old cards so discarded view models no longer trigger dirty checks.
        foreach (var tier in Tiers)
            tier.PropertyChanged -= OnTierPropertyChanged;

        var tiers = SubscriptionTierStore.GetTiers().OrderBy(tier => tier.TierLevel).ToList();
        _snapshot = tiers;
        Tiers.Clear();
        foreach (var tier in tiers)
        {
            var vm = new SubscriptionTierCardViewModel(tier);
            vm.PropertyChanged += OnTierPropertyChanged;
            Tiers.Add(vm);
        }

        OnPropertyChanged(nameof(HasTiers));
        OnPropertyChanged(nameof(HasInvalidTiers));
        // Fresh cards equal the new snapshot, so nothing is pending.
        HasUnsavedChanges = false;
    }

    private void OnTierPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is null) return;
        OnPropertyChanged(nameof(HasInvalidTiers));
        CheckDirty();
        // CanSave reads HasInvalidTiers, which carries no notify attribute of its own, so the
        // command is re-queried explicitly after every card change.
        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Dirty when the counts differ, or any card has no snapshot entry with its Id, or its editable
    /// state differs; for example, with two snapshot tiers and one card edited, counts match but
    /// HasSameEditableState fails, so the result is true.
    /// </summary>
    private void CheckDirty()
        => HasUnsavedChanges = Tiers.Count != _snapshot.Count || Tiers.Any(tier =>
        {
            var snapshot = _snapshot.FirstOrDefault(item => item.Id == tier.Id);
            return snapshot is null || !tier.HasSameEditableState(snapshot);
        });
    private bool CanSave() => HasUnsavedChanges && !HasInvalidTiers && !IsSaving;

    [RelayCommand]
    private void DiscardChanges()
    {
        foreach (var tier in Tiers)
            tier.PropertyChanged -= OnTierPropertyChanged;

        Tiers.Clear();
        // Cards are rebuilt from the snapshot records, so edits held only in the old card view
        // models are lost.
        foreach (var tier in _snapshot)
        {
            var vm = new SubscriptionTierCardViewModel(tier);
            vm.PropertyChanged += OnTierPropertyChanged;
            Tiers.Add(vm);
        }

        OnPropertyChanged(nameof(HasInvalidTiers));
        HasUnsavedChanges = false;
    }

    [RelayCommand(CanExecute = nameof(CanSave))]
    private async Task SaveAsync()
    {
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token)) return;

        IsSaving = true;
        try
        {
            var payload = Tiers.Select(tier => tier.ToSaveItem()).ToList();
            await ApiService.SaveAuthorSubscriptionTiersAsync(token, payload);
            // The store is updated only after the API call completes without throwing; on failure
            // the cards keep their edits and stay dirty.
            SubscriptionTierStore.ReplaceTiers(Tiers.Select(tier => tier.ToSubscriptionTier()).ToList());
        }
        catch (Exception ex)
        {
            ShowNotification?.Invoke(_localization.GetString("Subscription.Notification.SaveFailed.Title"), ex.Message, NotificationType.Error);
        }
        finally
        {
            IsSaving = false;
        }
    }

    private void RebuildTabHeaders()
    {
        // Items are created once; later calls only replace headers, so the collection keeps the
        // same three objects.
        if (TabItems.Count == 0)
        {
            TabItems.Add(new SlideTabStripItem { IsEnabled = true });
            TabItems.Add(new SlideTabStripItem { IsEnabled = true });
            TabItems.Add(new SlideTabStripItem { IsEnabled = true });
        }

        TabItems[0].Header = _localization.GetString("Subscription.Tab.Standard");
        TabItems[1].Header = _localization.GetString("Subscription.Tab.Season");
        TabItems[2].Header = _localization.GetString("Subscription.Tab.Subscribers");
    }
}
