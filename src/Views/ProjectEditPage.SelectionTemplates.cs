/*
 * Builds the Avalonia control trees, in code, that show subscription tiers and license options,
 * plus an empty wrap panel. Each Build method makes a new tree on every call and returns it as an
 * object. Its controls read from the DataContext through ModelBinding, so they fill in once an
 * item of the expected type becomes the DataContext. No method keeps any state between calls.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using CalveTro.Creator.Models;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    private partial class SelectionTemplates
    {
        /// <summary>
        /// The getter casts its source to TModel, so each binding here only works with that item
        /// type as the DataContext. The setter is null, so these bindings only read from the item.
        /// </summary>
        private static CompiledBinding ModelBinding<TModel, T>(string name, Func<TModel, T> getter, bool negate = false)
        {
            // When negate is true, a Not step goes into the path, so a bool value reaches the
            // target inverted: IsNone true gives IsVisible false.
            var builder = new CompiledBindingPathBuilder();
            if (negate)
            {
                builder = builder.Not();
            }

            // The INPC accessor listens for change events under this name, so the name must match
            // the property the getter reads or later changes are missed; the callers pass nameof
            // to keep the two in step.
            builder = builder.Property(
                new ClrPropertyInfo(name, o => getter((TModel)o), null, typeof(T)),
                PropertyInfoAccessorFactory.CreateInpcPropertyAccessor);
            return new CompiledBinding(builder.Build());
        }

        public static object BuildTierSelectionBox(IServiceProvider e)
        {
            // Children sit left to right in the order they are added, so the badge comes before
            // the title with 8 between them.
            var panel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Spacing = 8.0
            };

            // The fixed height of 20 and minimum width of 34 keep badges with short level text the
            // same size, and longer text makes the badge wider.
            var levelBadge = new Border
            {
                CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0),
                Height = 20.0,
                MinWidth = 34.0,
                Padding = new Thickness(4.0, 0.0, 4.0, 0.0)
            };
            panel.Children.Add(levelBadge);
            // Each item supplies its own badge colour, so this border has no fixed background.
            levelBadge.Bind(Border.BackgroundProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.BadgeBrush), (SubscriptionTierSelectionOption m) => m.BadgeBrush));
            // The badge shows only while IsNone is false.
            levelBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.IsNone), (SubscriptionTierSelectionOption m) => m.IsNone, negate: true));

            var levelText = new TextBlock();
            // As the badge's child, the level text is hidden whenever the badge is hidden.
            levelBadge.Child = levelText;
            levelText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.LevelText), (SubscriptionTierSelectionOption m) => m.LevelText));
            // The text colour is fixed, so it stays the same whatever badge colour the item gives.
            levelText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF1F1F23));
            levelText.FontSize = 11.0;
            levelText.FontWeight = FontWeight.Bold;
            levelText.HorizontalAlignment = HorizontalAlignment.Center;
            levelText.VerticalAlignment = VerticalAlignment.Center;

            var titleText = new TextBlock();
            panel.Children.Add(titleText);
            titleText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.Title), (SubscriptionTierSelectionOption m) => m.Title));
            // Unlike the level text, the title's colour comes from the item.
            titleText.Bind(TextBlock.ForegroundProperty,
                ModelBinding(nameof(SubscriptionTierSelectionOption.TitleBrush), (SubscriptionTierSelectionOption m) => m.TitleBrush));
            titleText.VerticalAlignment = VerticalAlignment.Center;
            // When the panel has less width than the title needs, the title is cut short with an
            // ellipsis.
            titleText.TextTrimming = TextTrimming.CharacterEllipsis;

            return panel;
        }

        public static object BuildLicenseItem(IServiceProvider e)
        {
            // The Auto column is only as wide as the badge, and the star column takes all the
            // width that is left for the name.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto")
            };

            var nameText = new TextBlock();
            // With no column set, the name stays in column 0.
            grid.Children.Add(nameText);
            nameText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Name), (LicenseOption m) => m.Name));
            nameText.VerticalAlignment = VerticalAlignment.Center;

            var idBadge = new Border();
            grid.Children.Add(idBadge);
            // Column 1 is the Auto column, so the badge sits at the right edge of the row.
            Grid.SetColumn(idBadge, 1);
            idBadge.Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF3A3A3A));
            idBadge.CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0);
            idBadge.Padding = new Thickness(6.0, 2.0, 6.0, 2.0);
            // The left margin of 10 keeps the badge apart from the name.
            idBadge.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
            // A hidden badge takes no space in layout, so when ShowsId is false the Auto column
            // shrinks to zero width and its left margin goes with it.
            idBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(LicenseOption.ShowsId), (LicenseOption m) => m.ShowsId));

            var idText = new TextBlock();
            idBadge.Child = idText;
            idText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Id), (LicenseOption m) => m.Id));
            // A fixed grey with a fixed size of 11 sets the id apart from the name, which keeps
            // the default colour and size.
            idText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFA8A8A8));
            idText.FontSize = 11.0;

            return grid;
        }

        /// <summary>
        /// This builds the same row as BuildLicenseItem, as its own separate instance.
        /// </summary>
        public static object BuildLicenseSelectionBox(IServiceProvider e)
        {
            // Nothing is shared with BuildLicenseItem, so a change to one of the two rows has to
            // be made in the other as well to keep them alike.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto")
            };

            var nameText = new TextBlock();
            grid.Children.Add(nameText);
            nameText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Name), (LicenseOption m) => m.Name));
            nameText.VerticalAlignment = VerticalAlignment.Center;

            var idBadge = new Border();
            grid.Children.Add(idBadge);
            Grid.SetColumn(idBadge, 1);
            idBadge.Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF3A3A3A));
            idBadge.CornerRadius = new CornerRadius(4.0, 4.0, 4.0, 4.0);
            idBadge.Padding = new Thickness(6.0, 2.0, 6.0, 2.0);
            idBadge.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
            idBadge.Bind(Visual.IsVisibleProperty,
                ModelBinding(nameof(LicenseOption.ShowsId), (LicenseOption m) => m.ShowsId));

            var idText = new TextBlock();
            idBadge.Child = idText;
            idText.Bind(TextBlock.TextProperty,
                ModelBinding(nameof(LicenseOption.Id), (LicenseOption m) => m.Id));
            idText.Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFA8A8A8));
            idText.FontSize = 11.0;

            return grid;
        }

        /// <summary>
        /// The panel is returned with no children and no bindings.
        /// </summary>
        public static object BuildDependenciesPanel(IServiceProvider e)
        {
            return new WrapPanel();
        }
    }
}
