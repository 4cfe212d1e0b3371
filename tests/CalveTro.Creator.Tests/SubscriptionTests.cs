/*
 * Drives the creator's subscription tier page through its view models and, in one test, through
 * the page rendered in a headless window. Each test signs in against the test server, refreshes
 * the shared tier store with that token, builds a main window view model and switches it to the
 * subscriptions page, waiting until three tiers have loaded. The tests then check validation
 * blocking save, what the server holds after a save, discard restoring the loaded values, and the
 * locks on a tier with subscribers.
 */
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;
using CalveTro.Creator.ViewModels;
using CalveTro.Creator.Views;
using CalveTro.Shared.Controls;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.Tests;

public class SubscriptionTests
{
    private static async Task<MainWindowViewModel> OpenSubscriptionsAsync()
    {
        var token = await TestApp.SignInAsync();
        await SubscriptionTierStore.RefreshAsync(token);
        var main = new MainWindowViewModel(token, new UserInfo { UserId = 1, UserName = "creator" });
        // The nav item is disabled in the layout, so the index is set directly.
        main.SelectedNavIndex = 3;
        Assert.True(main.IsSubscriptionsPage);
        // Tiers load asynchronously after the page is selected, so the count is polled; the wait
        // gives up after TestWait's default of twelve seconds.
        Assert.True(await TestWait.UntilAsync(() => main.SubscriptionPage.Tiers.Count == 3));
        return main;
    }

    [AvaloniaFact]
    public async Task ATiersTitleAndPriceAreSavedAndTheRequiredTierChoicesFollow()
    {
        var main = await OpenSubscriptionsAsync();
        var page = main.SubscriptionPage;
        var tier = page.Tiers.Single(t => t.TierLevel == 1);
        // The GUID makes the title unique per run, so the stored check cannot pass on a title left
        // by an earlier test; the slice keeps 20 characters, "Supporter " plus ten hex digits.
        var title = $"Supporter {Guid.NewGuid():N}"[..20];

        tier.Title = title;
        tier.MonthlyPriceText = "9";
        Assert.True(page.HasUnsavedChanges);
        await page.SaveCommand.ExecuteAsync(null);

        Assert.False(page.HasUnsavedChanges);
        // Reads the tiers straight from the server with the stored token, bypassing the page's own
        // state.
        var stored = (await ApiService.GetAuthorSubscriptionTiersAsync(TokenStore.Load()!)).Single(t => t.TierLevel == 1);
        Assert.Equal(title, stored.Title);
        Assert.Equal(9, stored.MonthlyPrice);
        // The project create page's required tier options are expected to carry the new title
        // after the save without any refresh of that page.
        Assert.Contains(main.ProjectCreatePage.AvailableRequiredTiers, option => option.Title == title);

        // Reloading from the server shows the page reads the saved values back, with the price
        // formatted as the text "9".
        await page.RefreshCommand.ExecuteAsync(null);
        Assert.Equal(title, page.Tiers.Single(t => t.TierLevel == 1).Title);
        Assert.Equal("9", page.Tiers.Single(t => t.TierLevel == 1).MonthlyPriceText);
    }

    [AvaloniaFact]
    public async Task InvalidFieldsBlockSaveAndDiscardRestores()
    {
        var page = (await OpenSubscriptionsAsync()).SubscriptionPage;
        var tier = page.Tiers.Single(t => t.TierLevel == 3);
        var originalTitle = tier.Title;

        // A price of 0 is invalid and one invalid field is enough to disable save; the price is
        // then set back to a valid 12 so the blank title is the only cause of the second refusal.
        tier.MonthlyPriceText = "0";
        Assert.False(tier.IsMonthlyPriceValid);
        Assert.False(page.SaveCommand.CanExecute(null));
        tier.MonthlyPriceText = "12";
        tier.Title = " ";
        Assert.False(tier.IsTitleValid);
        Assert.False(page.SaveCommand.CanExecute(null));
        tier.IsSeason = true;
        Assert.False(tier.IsSeasonTotalPriceValid);

        // One discard is expected to undo the price, title and season edits together.
        page.DiscardChangesCommand.Execute(null);

        Assert.False(page.HasUnsavedChanges);
        var restored = page.Tiers.Single(t => t.TierLevel == 3);
        Assert.Equal(originalTitle, restored.Title);
        Assert.False(restored.IsSeason);
    }

    [AvaloniaFact]
    public async Task ATierWithSubscribersKeepsItsPlanAndPrices()
    {
        var page = (await OpenSubscriptionsAsync()).SubscriptionPage;
        // Single throws unless exactly one loaded tier has active subscribers, so the server's
        // data must hold one such tier.
        var tier = page.Tiers.Single(t => t.ActiveSubscriberCount > 0);

        Assert.False(tier.CanEditMonthlyPrice);
        Assert.False(tier.CanEditSeasonMode);
        // Setting the season flag on a locked tier is ignored rather than thrown on; the property
        // reads back false.
        tier.IsSeason = true;
        Assert.False(tier.IsSeason);
    }

    [AvaloniaFact]
    public async Task TheCardsToggleTheTierAndThePriceBoxesTakeDigitsOnly()
    {
        var main = await OpenSubscriptionsAsync();
        var window = new Window { Width = 1300, Height = 900, Content = new SubscriptionPage { DataContext = main.SubscriptionPage } };
        window.Show();
        // An empty action at Background priority returns only after work queued at higher
        // priorities, such as layout, has run, so the cards are in the visual tree before the
        // search.
        await Dispatcher.UIThread.InvokeAsync(() => { }, DispatcherPriority.Background);
        var cards = window.GetVisualDescendants().OfType<Border>().Where(b => b.Classes.Contains("SubscriptionCard")).ToList();
        Assert.Equal(3, cards.Count);

        var tier = (SubscriptionTierCardViewModel)cards[0].DataContext!;
        var wasEnabled = tier.IsEnabled;
        var statusButton = cards[0].GetVisualDescendants().OfType<TintButton>().First(b => b.Classes.Contains("TierStatusButton"));
        Assert.Equal(tier.StatusText, statusButton.Content);
        // Raises Click directly instead of simulating a pointer press on the button.
        statusButton.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        Assert.NotEqual(wasEnabled, tier.IsEnabled);
        Assert.True(main.SubscriptionPage.HasUnsavedChanges);

        // The card can hold price boxes that are not shown; IsEffectivelyVisible picks the one on
        // screen.
        var price = cards[0].GetVisualDescendants().OfType<TextBox>().First(b => b.Classes.Contains("SubscriptionPriceInput") && b.IsEffectivelyVisible);
        price.Focus();
        price.SelectAll();
        // The whole "7a" input must be refused for its letter, leaving the selection so "42"
        // replaces the old price; had the 7 got through, the text would read "742".
        window.KeyTextInput("7a");
        window.KeyTextInput("42");
        Assert.Equal("42", tier.MonthlyPriceText);

        // Tab index 2 is expected to be the subscribers tab; the unsaved toggle and price are then
        // discarded and the window closed so nothing carries into later tests.
        main.SubscriptionPage.ActiveTab = 2;
        Assert.True(main.SubscriptionPage.IsSubscribersTabActive);
        main.SubscriptionPage.DiscardChangesCommand.Execute(null);
        window.Close();
    }
}
