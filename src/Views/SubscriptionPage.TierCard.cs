#pragma warning disable CS0105
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Documents;
using Avalonia.Controls.Templates;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Styling;
using System;
using CalveTro.Shared.Controls;
#pragma warning restore CS0105

namespace CalveTro.Creator.Views {
    public partial class SubscriptionPage : UserControl {
        private partial class TierCardTemplate {
            /// <summary>
            /// Each call builds a new, independent card with its own controls and bindings; nothing
            /// is cached between calls. None of the compiled bindings names an explicit source, so
            /// each one reads from the DataContext the card ends up with. The service provider is
            /// used only to create the context on the next line.
            /// </summary>
            public static object Build(IServiceProvider e) {
                // The context holds the state shared by the whole build: the parent stack fed by
                // PushParent and drained by PopParent, the ProvideTargetProperty slot each markup
                // extension reads while it produces its value, and RootObject, typed as
                // SubscriptionPage, whose methods become the click handlers of both buttons.
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > xamlIlContext = CreateContext(e);
                // The root Border is stored as IntermediateRoot before any child exists, and it is
                // the object returned at the end; _, _2 and __root all refer to this same Border.
                xamlIlContext.IntermediateRoot = new global::Avalonia.Controls.Border();
                object _ = xamlIlContext.IntermediateRoot;
                ((System.ComponentModel.ISupportInitialize)(_)).BeginInit();
                global::Avalonia.Controls.Border __root = (global::Avalonia.Controls.Border)_;
                // The card root goes on the parent stack first and leaves it only just before the
                // final EndInit, so every markup extension below is resolved while the card is on
                // the stack.
                xamlIlContext.PushParent(__root);
                // _2 is kept only so the root's EndInit can be called at the very end, after every
                // descendant has been closed.
                object _2 = _;
                // border_1 starts out as the card root, but it is reassigned to the tier badge
                // further down, so it names the root only in this first block.
                global::Avalonia.Controls.Border border_1 = __root;
                ((global::Avalonia.StyledElement)(border_1)).Classes.Add("SubscriptionCard");
                global::Avalonia.Controls.Border border_2 = border_1;
                // tier-disabled is present while the item's IsEnabled is false, because Not()
                // inverts the value read from the path. This IsEnabled is the data item's
                // property, reached through the binding path, not the Border's own IsEnabled. The
                // tree sets no IsEnabled on the card itself, so a disabled tier differs only
                // through this class and whatever styles select on it. Example: IsEnabled false
                // adds the class, and true removes it again.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension( new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsEnabledProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_6 = xamlIlContext;
                // ProvideTargetProperty tells the extension what it is being applied to; for class
                // bindings this is a string of the form class:name rather than a property object.
                // It is reset to default right after ProvideValue, so the next extension never
                // sees a stale target. Every extension below follows the same set, provide, reset
                // order.
                xamlIlContext.ProvideTargetProperty = "class:tier-disabled";
                // ProvideValue turns the extension into a CompiledBinding with the help of the
                // context; only the returned binding is applied, and the extension object is not
                // used again.
                global::Avalonia.Data.CompiledBinding binding_3 = compiledBindingExtension_Set_1.ProvideValue(p_6);
                xamlIlContext.ProvideTargetProperty = default(object);
                global::Avalonia.Data.BindingBase bindingBase = binding_3;
                // BindClass adds or removes the class whenever the bound boolean changes, so
                // styles that select SubscriptionCard together with tier-disabled react at
                // runtime. bindingBase is a shared local that is reassigned later for the active,
                // InvalidTitleInput and InvalidInput class bindings.
                global::Avalonia.StyledElementExtensions.BindClass(border_2, "tier-disabled" , bindingBase, null);
                global::Avalonia.Controls.Border border_4 = border_1;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> backgroundProperty = global::Avalonia.Controls.Border.BackgroundProperty;
                // The card fill follows CardBackground. The INPC accessor listens for
                // PropertyChanged on the item, so the brush updates only when the item raises a
                // change notification for that name; a value changed without notification leaves
                // the old brush on screen.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_2 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CardBackgroundProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_9 = xamlIlContext;
                // The target is the Border's Background property itself, so the binding is applied
                // as a local value and takes priority over a Background set by a SubscriptionCard
                // style.
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_6 = compiledBindingExtension_Set_2.ProvideValue(p_9);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)border_4).Bind(backgroundProperty, binding_6);
                global::Avalonia.Controls.Border border_7 = border_1;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> borderBrushProperty = global::Avalonia.Controls.Border.BorderBrushProperty;
                // The outline follows CardBorderBrush in the same way as the fill. The two are
                // separate source properties, so a tier can change one without the other.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_3 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CardBorderBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_12 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.Border.BorderBrushProperty;
                global::Avalonia.Data.CompiledBinding binding_9 = compiledBindingExtension_Set_3.ProvideValue(p_12);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)border_7).Bind(borderBrushProperty, binding_9);
                ((global::Avalonia.Layout.Layoutable)(border_1)).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Stretch;
                ((global::Avalonia.Layout.Layoutable)(border_1)).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Top;
                // With horizontal Stretch and vertical Top set just above, the card fills the
                // width its host gives it and takes only the height its content asks for. Its
                // single child is the grid created next, because a Border holds one Child.
                global::Avalonia.Controls.Border border_10 = border_1;
                global::Avalonia.Controls.Grid grid_1 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_2 = grid_1;
                ((System.ComponentModel.ISupportInitialize)(grid_1)).BeginInit();
                ((global::Avalonia.Controls.Decorator)(border_10)).Child = (global::Avalonia.Controls.Control)grid_1;
                // grid_4 through grid_7 all refer to the card grid. These aliases hold no separate
                // state, and only the object they share matters.
                global::Avalonia.Controls.Grid grid_4 = grid_1;
                global::Avalonia.Controls.Grid grid_5 = grid_4;
                // From here on, each container is pushed before its children are built and popped
                // after them. The locals grid_5, textBlock_5, textBox_5, stackPanel_5,
                // tintButton_4 and materialIcon_6 are reused as current-element slots for later
                // controls of the same type, so their value depends on where in the method they
                // are read.
                xamlIlContext.PushParent(grid_5);
                global::Avalonia.Controls.Grid grid_6 = grid_4;
                global::Avalonia.Controls.Grid grid_7 = grid_4;
                // The card grid has five rows: four Auto rows sized to their content (header,
                // first divider, plan section, second divider) and a final star row for the
                // benefits and subscriber-message editors, which takes any height that remains.
                // Children pick their row with Grid.SetRow; the header sets none and so sits in
                // row 0.
                global::Avalonia.Controls.RowDefinitions rowDefinitions_1 = new  global::Avalonia.Controls.RowDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Capacity = 5;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_1)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                grid_7.RowDefinitions = rowDefinitions_1;
                // A RowSpacing of 12 is inserted between neighbouring rows: five rows give four
                // gaps, 48 pixels in total, before any content is measured.
                grid_6.RowSpacing = 12D;
                // Each later block that adds a child to the card grid reads Children again; it is
                // the same collection each time, and the child's position comes from its row, not
                // from the order in which it was added.
                global::Avalonia.Controls.Controls controls_1 = ((global::Avalonia.Controls.Panel)(grid_6)).Children;
                // This is the header grid, left in row 0 of the card grid. It lays out the badge
                // and the status toggle on one line, then the title box and the subscriber count
                // below them, each of those spanning both columns.
                global::Avalonia.Controls.Grid grid_10 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_11 = grid_10;
                ((System.ComponentModel.ISupportInitialize)(grid_10)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_1)).Add((global::Avalonia.Controls.Control)grid_10);
                global::Avalonia.Controls.Grid grid_13 = grid_10;
                grid_5 = grid_13;
                xamlIlContext.PushParent(grid_5);
                global::Avalonia.Controls.Grid grid_14 = grid_13;
                global::Avalonia.Controls.Grid grid_15 = grid_13;
                // Column 0 is star and column 1 is Auto, so the status toggle on the right takes
                // exactly its content width and the badge column takes the rest. Example: a
                // 300-pixel header with a 90-pixel toggle leaves 210 pixels for column 0; a longer
                // StatusText widens the toggle and narrows column 0.
                global::Avalonia.Controls.ColumnDefinitions columnDefinitions_1 = new  global::Avalonia.Controls.ColumnDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_1)).Capacity = 2;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_1)).Add(new  global::Avalonia.Controls.ColumnDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_1)).Add(new  global::Avalonia.Controls.ColumnDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                grid_15.ColumnDefinitions = columnDefinitions_1;
                global::Avalonia.Controls.Grid grid_16 = grid_14;
                // The header has three Auto rows, each as tall as its content, with no RowSpacing,
                // so the rows sit flush unless a child adds a margin.
                global::Avalonia.Controls.RowDefinitions rowDefinitions_2 = new  global::Avalonia.Controls.RowDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_2)).Capacity = 3;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_2)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_2)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_2)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                grid_16.RowDefinitions = rowDefinitions_2;
                global::Avalonia.Controls.Controls controls_3 = ((global::Avalonia.Controls.Panel)(grid_14)).Children;
                // The tier badge sits in row 0, column 0, by default. Left alignment makes it
                // shrink to the width of its text instead of filling column 0, and Center
                // alignment lines it up vertically with the toggle beside it.
                global::Avalonia.Controls.Border border_17 = new  global::Avalonia.Controls.Border();
                global::Avalonia.Controls.Border border_18 = border_17;
                ((System.ComponentModel.ISupportInitialize)(border_17)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_3)).Add((global::Avalonia.Controls.Control)border_17);
                global::Avalonia.Controls.Border border_20 = border_17;
                // From here border_1 refers to the badge, no longer to the card root. Code that
                // needs the root must use _, _2 or __root from this point on.
                border_1 = border_20;
                xamlIlContext.PushParent(border_1);
                global::Avalonia.Controls.Border border_21 = border_20;
                ((global::Avalonia.StyledElement)(border_21)).Classes.Add("TierBadge");
                global::Avalonia.Controls.Border border_22 = border_21;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> backgroundProperty1 = global::Avalonia.Controls.Border.BackgroundProperty;
                // The badge fill comes from TierBadgeBrush, which is separate from CardBackground,
                // so the badge colour can be set apart from the card behind it.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_4 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierBadgeBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_21 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.Border.BackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_24 = compiledBindingExtension_Set_4.ProvideValue(p_21);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)border_22).Bind(backgroundProperty1, binding_24);
                ((global::Avalonia.Layout.Layoutable)(border_21)).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Left;
                ((global::Avalonia.Layout.Layoutable)(border_21)).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
                global::Avalonia.Controls.Border border_23 = border_21;
                // The badge's only child is its text, which the badge Border sizes itself around.
                global::Avalonia.Controls.TextBlock textBlock_1 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_2 = textBlock_1;
                ((System.ComponentModel.ISupportInitialize)(textBlock_1)).BeginInit();
                ((global::Avalonia.Controls.Decorator)(border_23)).Child = (global::Avalonia.Controls.Control)textBlock_1;
                global::Avalonia.Controls.TextBlock textBlock_4 = textBlock_1;
                global::Avalonia.Controls.TextBlock textBlock_5 = textBlock_4;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_6 = textBlock_4;
                global::Avalonia.Controls.TextBlock textBlock_7 = textBlock_4;
                global::Avalonia.StyledProperty<string?> textProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                // The badge text comes from TierBadgeText. It is one-way, the default for
                // TextBlock.Text, so nothing typed or set on the control flows back to the item.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_5 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierBadgeTextProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_27 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_31 = compiledBindingExtension_Set_5.ProvideValue(p_27);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_7).Bind(textProperty, binding_31);
                ((global::Avalonia.StyledElement)(textBlock_6)).Classes.Add("TierBadgeText");
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> foregroundProperty = global::Avalonia.Controls.TextBlock.ForegroundProperty;
                // The text colour is bound from TierBadgeTextBrush directly on the TextBlock. As a
                // local value it outranks a Foreground that a style on the TierBadgeText class
                // might set, so that style cannot recolour the badge text while this binding
                // supplies a brush.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_6 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierBadgeTextBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_30 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.ForegroundProperty;
                global::Avalonia.Data.CompiledBinding binding_33 = compiledBindingExtension_Set_6.ProvideValue(p_30);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_6).Bind(foregroundProperty, binding_33);
                // The text is popped and closed first and the badge second, inner before outer, so
                // each control finishes initialization only after everything inside it has been
                // configured.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_4)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(border_20)).EndInit();
                global::Avalonia.Controls.Controls controls_6 = ((global::Avalonia.Controls.Panel)(grid_14)).Children;
                // The status toggle goes into the header grid. Its SubscriptionToggleButton class
                // is also given to the season plan button further down, so a style on that class
                // affects both buttons, while TierStatusButton applies to this one alone.
                global::CalveTro.Shared.Controls.TintButton tintButton_2 = new  global::CalveTro.Shared.Controls.TintButton();
                global::CalveTro.Shared.Controls.TintButton tintButton_3 = tintButton_2;
                ((System.ComponentModel.ISupportInitialize)(tintButton_2)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_6)).Add((global::Avalonia.Controls.Control)tintButton_2);
                global::CalveTro.Shared.Controls.TintButton tintButton_4 = tintButton_2;
                global::CalveTro.Shared.Controls.TintButton tintButton_5 = tintButton_4;
                xamlIlContext.PushParent(tintButton_5);
                // Column 1 is the Auto column, so the toggle is as wide as its content; its row
                // stays at the default 0, beside the badge.
                global::Avalonia.Controls.Grid.SetColumn((global::Avalonia.Controls.Control)tintButton_5, 1);
                global::CalveTro.Shared.Controls.TintButton tintButton_6 = tintButton_4;
                global::CalveTro.Shared.Controls.TintButton tintButton_7 = tintButton_4;
                ((global::Avalonia.StyledElement)(tintButton_7)).Classes.Add("SubscriptionToggleButton");
                ((global::Avalonia.StyledElement)(tintButton_7)).Classes.Add("TierStatusButton");
                global::CalveTro.Shared.Controls.TintButton tintButton_8 = tintButton_6;
                // active is present while the item's IsEnabled is true. That is the opposite of
                // the card's tier-disabled class, which reads the same property through Not().
                // Example: IsEnabled true lights the toggle and leaves the card without
                // tier-disabled, and false reverses both, so the two classes always agree.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_7 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsEnabledProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_44 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:active";
                global::Avalonia.Data.CompiledBinding binding_47 = compiledBindingExtension_Set_7.ProvideValue(p_44);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_47;
                global::Avalonia.StyledElementExtensions.BindClass(tintButton_8, "active" , bindingBase, null);
                global::CalveTro.Shared.Controls.TintButton tintButton_10 = tintButton_6;
                // The toggle's content comes from StatusText, while its colours come from TierStatusBackground and TierStatusBorderBrush.
                // The label and the colours are separate properties for the source to keep
                // consistent.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_8 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.StatusTextProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_47 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = (global::Avalonia.StyledProperty<object?>)global::Avalonia.Controls.ContentControl.ContentProperty;
                global::Avalonia.Data.CompiledBinding binding_51 = compiledBindingExtension_Set_8.ProvideValue(p_47);
                xamlIlContext.ProvideTargetProperty = default(object);
                // BindContent applies the StatusText binding to Content. The click registration
                // that follows adds RootObject's OnTierEnabledButtonClicked, so clicks on the
                // toggle of every card built here reach that single page method. The handler gets
                // only the sender and RoutedEventArgs, not the tier. Because handledEventsToo is
                // false, a Click already marked handled does not reach it.
                global::CompiledAvaloniaXaml.XamlDynamicSetters.BindContent(tintButton_10, binding_51);
                ((global::Avalonia.Interactivity.Interactive)(tintButton_6)).AddHandler(global::Avalonia.Controls.Button.ClickEvent, new global::System.EventHandler<global::Avalonia.Interactivity.RoutedEventArgs> (xamlIlContext.RootObject.OnTierEnabledButtonClicked), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble, false);
                global::CalveTro.Shared.Controls.TintButton tintButton_13 = tintButton_6;
                // Normal and pointer-over background both read TierStatusBackground, so hovering never changes the
                // toggle's fill. Use different paths if a hover colour is wanted.
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> normalBackgroundProperty = global::CalveTro.Shared.Controls.TintButton.NormalBackgroundProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_9 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierStatusBackgroundProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_54 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.NormalBackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_57 = compiledBindingExtension_Set_9.ProvideValue(p_54);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_13).Bind(normalBackgroundProperty, binding_57);
                global::CalveTro.Shared.Controls.TintButton tintButton_15 = tintButton_6;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> pointerOverBackgroundProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBackgroundProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_10 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierStatusBackgroundProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_57 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_62 = compiledBindingExtension_Set_10.ProvideValue(p_57);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_15).Bind(pointerOverBackgroundProperty, binding_62);
                global::CalveTro.Shared.Controls.TintButton tintButton_17 = tintButton_6;
                // Both border brushes read TierStatusBorderBrush, so the toggle's border also stays the same on
                // hover.
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> normalBorderBrushProperty = global::CalveTro.Shared.Controls.TintButton.NormalBorderBrushProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_11 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierStatusBorderBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_60 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.NormalBorderBrushProperty;
                global::Avalonia.Data.CompiledBinding binding_66 = compiledBindingExtension_Set_11.ProvideValue(p_60);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_17).Bind(normalBorderBrushProperty, binding_66);
                global::CalveTro.Shared.Controls.TintButton tintButton_19 = tintButton_6;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> pointerOverBorderBrushProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBorderBrushProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_12 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TierStatusBorderBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_63 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBorderBrushProperty;
                global::Avalonia.Data.CompiledBinding binding_69 = compiledBindingExtension_Set_12.ProvideValue(p_63);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_19).Bind(pointerOverBorderBrushProperty, binding_69);
                ((global::Avalonia.Layout.Layoutable)(tintButton_6)).VerticalAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
                // The toggle is centred vertically in row 0 by the assignment just above. Its
                // tooltip goes through AppToolTip.Tip from the dynamic resource
                // Subscription.Status.ToolTip, so the text follows later changes to that resource
                // without rebuilding the card.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_1 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Status.ToolTip" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_65 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = (global::Avalonia.AttachedProperty<object?>)global::CalveTro.Shared.Controls.AppToolTip.TipProperty;
                global::Avalonia.Data.BindingBase bindingBase_4 = dynamicResourceExtension_Set_1.ProvideValue(p_65);
                xamlIlContext.ProvideTargetProperty = default(object);
                // BindTip attaches the tooltip binding to the toggle; the tooltip is static text
                // from resources and does not depend on the tier's state.
                global::CompiledAvaloniaXaml.XamlDynamicSetters.BindTip(tintButton_6, bindingBase_4);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(tintButton_4)).EndInit();
                global::Avalonia.Controls.Controls controls_8 = ((global::Avalonia.Controls.Panel)(grid_14)).Children;
                // The title editor goes below the badge and toggle, spanning both header columns
                // so it runs under the two of them.
                global::Avalonia.Controls.TextBox textBox_1 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_2 = textBox_1;
                ((System.ComponentModel.ISupportInitialize)(textBox_1)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_8)).Add((global::Avalonia.Controls.Control)textBox_1);
                global::Avalonia.Controls.TextBox textBox_4 = textBox_1;
                global::Avalonia.Controls.TextBox textBox_5 = textBox_4;
                xamlIlContext.PushParent(textBox_5);
                // It sits in row 1 and spans two columns. The top margin of 7 set next is the only
                // gap between the header's first and second rows, since the header grid has no
                // RowSpacing.
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)textBox_5, 1);
                global::Avalonia.Controls.Grid.SetColumnSpan((global::Avalonia.Controls.Control)textBox_5, 2);
                ((global::Avalonia.Layout.Layoutable)(textBox_5)).Margin = new global::Avalonia.Thickness(0D, 7D, 0D, 0D);
                global::Avalonia.Controls.TextBox textBox_6 = textBox_4;
                global::Avalonia.Controls.TextBox textBox_7 = textBox_6;
                ((global::Avalonia.StyledElement)(textBox_7)).Classes.Add("SubscriptionTitleInput");
                global::Avalonia.Controls.TextBox textBox_8 = textBox_7;
                // InvalidTitleInput is present while IsTitleValid is false. The title box uses its own
                // class name rather than InvalidInput, so the price-box error styles do not apply
                // to the title and the two can be styled apart.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_13 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsTitleValidProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_69 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:InvalidTitleInput";
                global::Avalonia.Data.CompiledBinding binding_72 = compiledBindingExtension_Set_13.ProvideValue(p_69);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_72;
                global::Avalonia.StyledElementExtensions.BindClass(textBox_8, "InvalidTitleInput" , bindingBase, null);
                ((global::Avalonia.Layout.Layoutable)(textBox_7)).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Stretch;
                global::Avalonia.Controls.TextBox textBox_12 = textBox_6;
                global::Avalonia.StyledProperty<string?> textProperty1 = global::Avalonia.Controls.TextBox.TextProperty;
                // Title is two-way and updates the source on every text change rather than when
                // focus leaves the box. IsTitleValid, and with it the InvalidTitleInput class, can
                // therefore change while the user types. Example: typing three characters pushes
                // three successive values into Title.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_14 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.TitleProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                compiledBindingExtension_Set_14.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_14.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_71 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_75 = compiledBindingExtension_Set_14.ProvideValue(p_71);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_12).Bind(textProperty1, binding_75);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_4)).EndInit();
                global::Avalonia.Controls.Controls controls_12 = ((global::Avalonia.Controls.Panel)(grid_14)).Children;
                // The subscriber count row sits in header row 2 and spans both columns. It is a
                // horizontal stack of a label and the number, 4 pixels apart.
                global::Avalonia.Controls.StackPanel stackPanel_2 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_3 = stackPanel_2;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_2)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_12)).Add((global::Avalonia.Controls.Control)stackPanel_2);
                global::Avalonia.Controls.StackPanel stackPanel_5 = stackPanel_2;
                global::Avalonia.Controls.StackPanel stackPanel_6 = stackPanel_5;
                xamlIlContext.PushParent(stackPanel_6);
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)stackPanel_6, 2);
                global::Avalonia.Controls.Grid.SetColumnSpan((global::Avalonia.Controls.Control)stackPanel_6, 2);
                stackPanel_6.Orientation = global::Avalonia.Layout.Orientation.Horizontal;
                stackPanel_6.Spacing = 4D;
                global::Avalonia.Controls.StackPanel stackPanel_7 = stackPanel_5;
                global::Avalonia.Controls.StackPanel stackPanel_8 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_14 = ((global::Avalonia.Controls.Panel)(stackPanel_5)).Children;
                global::Avalonia.Controls.TextBlock textBlock_11 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_9 = textBlock_11;
                ((System.ComponentModel.ISupportInitialize)(textBlock_11)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_14)).Add((global::Avalonia.Controls.Control)textBlock_11);
                global::Avalonia.Controls.TextBlock textBlock_13 = textBlock_11;
                textBlock_5 = textBlock_13;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_14 = textBlock_13;
                global::Avalonia.Controls.TextBlock textBlock_15 = textBlock_13;
                global::Avalonia.StyledProperty<string?> textProperty2 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text is looked up by the key Subscription.Field.Subscribers, while the
                // count beside it is bound data. Both carry FieldHint, so one hint style covers
                // them.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_2 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.Subscribers" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_96 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_7 = dynamicResourceExtension_Set_2.ProvideValue(p_96);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_15).Bind(textProperty2, bindingBase_7);
                ((global::Avalonia.StyledElement)(textBlock_14)).Classes.Add("FieldHint");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_13)).EndInit();
                global::Avalonia.Controls.Controls controls_17 = ((global::Avalonia.Controls.Panel)(stackPanel_7)).Children;
                global::Avalonia.Controls.TextBlock textBlock_16 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_10 = textBlock_16;
                ((System.ComponentModel.ISupportInitialize)(textBlock_16)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_17)).Add((global::Avalonia.Controls.Control)textBlock_16);
                global::Avalonia.Controls.TextBlock textBlock_18 = textBlock_16;
                textBlock_5 = textBlock_18;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_19 = textBlock_18;
                global::Avalonia.Controls.TextBlock textBlock_20 = textBlock_18;
                global::Avalonia.StyledProperty<string?> textProperty3 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The count is one-way, the TextBlock default, so it is shown but cannot be
                // changed from the card.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_15 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.ActiveSubscriberCountProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                // StringFormat {0} passes the value through String.Format, which turns
                // ActiveSubscriberCount into plain text with nothing added around it: a count of
                // 42 shows as 42.
                compiledBindingExtension_Set_15.StringFormat = "{0}";
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_100 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_82 = compiledBindingExtension_Set_15.ProvideValue(p_100);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_20).Bind(textProperty3, binding_82);
                ((global::Avalonia.StyledElement)(textBlock_19)).Classes.Add("FieldHint");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_18)).EndInit();
                // The count text, the row stack and then the header grid are popped and closed in
                // that order; the following children go straight into the card grid.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_5)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_13)).EndInit();
                global::Avalonia.Controls.Controls controls_19 = ((global::Avalonia.Controls.Panel)(grid_6)).Children;
                // This is the first divider, between the header and the plan section. It only sets
                // a row and a class and resolves no binding or resource, so it is never pushed on
                // the parent stack.
                global::Avalonia.Controls.Border border_24 = new  global::Avalonia.Controls.Border();
                global::Avalonia.Controls.Border border_25 = border_24;
                ((System.ComponentModel.ISupportInitialize)(border_24)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_19)).Add((global::Avalonia.Controls.Control)border_24);
                global::Avalonia.Controls.Border border_27 = border_24;
                global::Avalonia.Controls.Border border_28 = border_27;
                // Row 1 is an Auto row, so the divider's height, presumably set through
                // SubscriptionDivider styles, decides how tall this row is.
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)border_28, 1);
                ((global::Avalonia.StyledElement)(border_28)).Classes.Add("SubscriptionDivider");
                ((System.ComponentModel.ISupportInitialize)(border_27)).EndInit();
                global::Avalonia.Controls.Controls controls_20 = ((global::Avalonia.Controls.Panel)(grid_6)).Children;
                // This grid holds the editors: benefits above and subscriber message below. It is
                // added to the card grid before the plan section even though it sits lower, which
                // works because SetRow, not the order in Children, decides where it appears.
                global::Avalonia.Controls.Grid grid_17 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_18 = grid_17;
                ((System.ComponentModel.ISupportInitialize)(grid_17)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_20)).Add((global::Avalonia.Controls.Control)grid_17);
                global::Avalonia.Controls.Grid grid_20 = grid_17;
                grid_5 = grid_20;
                xamlIlContext.PushParent(grid_5);
                // Row 4 is the card's star row, so the editors receive whatever height the header,
                // plan section and dividers leave.
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)grid_5, 4);
                global::Avalonia.Controls.Grid grid_21 = grid_20;
                global::Avalonia.Controls.Grid grid_22 = grid_20;
                // The two rows, 3* and 2*, divide the height left after the 8-pixel gap in a 3:2
                // ratio. Example: 208 pixels leaves 200 after spacing, so the benefits block gets
                // 120 and the message block 80.
                global::Avalonia.Controls.RowDefinitions rowDefinitions_4 = new  global::Avalonia.Controls.RowDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_4)).Capacity = 2;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_4)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(3, global::Avalonia.Controls.GridUnitType.Star ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_4)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(2, global::Avalonia.Controls.GridUnitType.Star ) ));
                grid_22.RowDefinitions = rowDefinitions_4;
                grid_21.RowSpacing = 8D;
                global::Avalonia.Controls.Controls controls_21 = ((global::Avalonia.Controls.Panel)(grid_20)).Children;
                global::Avalonia.Controls.Grid grid_23 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_24 = grid_23;
                ((System.ComponentModel.ISupportInitialize)(grid_23)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_21)).Add((global::Avalonia.Controls.Control)grid_23);
                global::Avalonia.Controls.Grid grid_26 = grid_23;
                grid_5 = grid_26;
                xamlIlContext.PushParent(grid_5);
                global::Avalonia.Controls.Grid grid_27 = grid_26;
                global::Avalonia.Controls.Grid grid_28 = grid_26;
                // The benefits block has an Auto row for its label and a star row for the editor,
                // 4 pixels apart, so the editor takes all the height the label does not use.
                global::Avalonia.Controls.RowDefinitions rowDefinitions_5 = new  global::Avalonia.Controls.RowDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_5)).Capacity = 2;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_5)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_5)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                grid_28.RowDefinitions = rowDefinitions_5;
                grid_27.RowSpacing = 4D;
                global::Avalonia.Controls.Controls controls_23 = ((global::Avalonia.Controls.Panel)(grid_26)).Children;
                global::Avalonia.Controls.TextBlock textBlock_21 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_24 = textBlock_21;
                ((System.ComponentModel.ISupportInitialize)(textBlock_21)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_23)).Add((global::Avalonia.Controls.Control)textBlock_21);
                global::Avalonia.Controls.TextBlock textBlock_26 = textBlock_21;
                textBlock_5 = textBlock_26;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_27 = textBlock_26;
                global::Avalonia.Controls.TextBlock textBlock_28 = textBlock_26;
                global::Avalonia.StyledProperty<string?> textProperty4 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text comes from Subscription.Field.Benefits and uses FieldLabel, the
                // label class shared by the field titles, unlike the FieldHint used for secondary
                // text.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_3 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.Benefits" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_130 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_10 = dynamicResourceExtension_Set_3.ProvideValue(p_130);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_28).Bind(textProperty4, bindingBase_10);
                ((global::Avalonia.StyledElement)(textBlock_27)).Classes.Add("FieldLabel");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_26)).EndInit();
                global::Avalonia.Controls.Controls controls_26 = ((global::Avalonia.Controls.Panel)(grid_26)).Children;
                // The benefits editor goes in row 1, under its label.
                global::Avalonia.Controls.TextBox textBox_13 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_16 = textBox_13;
                ((System.ComponentModel.ISupportInitialize)(textBox_13)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_26)).Add((global::Avalonia.Controls.Control)textBox_13);
                global::Avalonia.Controls.TextBox textBox_18 = textBox_13;
                textBox_5 = textBox_18;
                xamlIlContext.PushParent(textBox_5);
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)textBox_5, 1);
                global::Avalonia.Controls.TextBox textBox_19 = textBox_18;
                global::Avalonia.Controls.TextBox textBox_20 = textBox_18;
                ((global::Avalonia.StyledElement)(textBox_20)).Classes.Add("SubscriptionInput");
                ((global::Avalonia.StyledElement)(textBox_20)).Classes.Add("SubscriptionMultilineInput");
                ((global::Avalonia.StyledElement)(textBox_20)).Classes.Add("SubscriptionBenefitsInput");
                // AcceptsReturn makes Enter insert a line break in the text, and Wrap breaks long
                // lines at the box width, so the content grows downward instead of sideways.
                textBox_19.AcceptsReturn = true;
                textBox_19.TextWrapping = global::Avalonia.Media.TextWrapping.Wrap;
                global::Avalonia.StyledProperty<string?> textProperty5 = global::Avalonia.Controls.TextBox.TextProperty;
                // Edits flow back into BenefitContent on each keystroke, as with the title, and
                // typed line breaks become part of the value.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_16 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.BenefitContentProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                compiledBindingExtension_Set_16.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_16.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_133 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_134 = compiledBindingExtension_Set_16.ProvideValue(p_133);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_19).Bind(textProperty5, binding_134);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_18)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_23)).EndInit();
                global::Avalonia.Controls.Controls controls_27 = ((global::Avalonia.Controls.Panel)(grid_20)).Children;
                // The subscriber-message block goes in row 1 of the editors grid. It has the same
                // label-over-editor layout as the benefits block, except that its label row is a
                // stack holding both the text and an info icon.
                global::Avalonia.Controls.Grid grid_30 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_31 = grid_30;
                ((System.ComponentModel.ISupportInitialize)(grid_30)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_27)).Add((global::Avalonia.Controls.Control)grid_30);
                global::Avalonia.Controls.Grid grid_32 = grid_30;
                grid_5 = grid_32;
                xamlIlContext.PushParent(grid_5);
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)grid_5, 1);
                global::Avalonia.Controls.Grid grid_33 = grid_32;
                global::Avalonia.Controls.Grid grid_34 = grid_32;
                global::Avalonia.Controls.RowDefinitions rowDefinitions_6 = new  global::Avalonia.Controls.RowDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_6)).Capacity = 2;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_6)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(0, global::Avalonia.Controls.GridUnitType.Auto ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.RowDefinition>)(rowDefinitions_6)).Add(new  global::Avalonia.Controls.RowDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                grid_34.RowDefinitions = rowDefinitions_6;
                grid_33.RowSpacing = 4D;
                global::Avalonia.Controls.Controls controls_29 = ((global::Avalonia.Controls.Panel)(grid_32)).Children;
                global::Avalonia.Controls.StackPanel stackPanel_11 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_12 = stackPanel_11;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_11)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_29)).Add((global::Avalonia.Controls.Control)stackPanel_11);
                global::Avalonia.Controls.StackPanel stackPanel_14 = stackPanel_11;
                stackPanel_5 = stackPanel_14;
                xamlIlContext.PushParent(stackPanel_5);
                // The label row stacks its children horizontally with 5 pixels between them, the
                // same spacing used in the minimum price label row.
                stackPanel_5.Orientation = global::Avalonia.Layout.Orientation.Horizontal;
                stackPanel_5.Spacing = 5D;
                global::Avalonia.Controls.StackPanel stackPanel_15 = stackPanel_5;
                global::Avalonia.Controls.StackPanel stackPanel_16 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_31 = ((global::Avalonia.Controls.Panel)(stackPanel_5)).Children;
                global::Avalonia.Controls.TextBlock textBlock_29 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_25 = textBlock_29;
                ((System.ComponentModel.ISupportInitialize)(textBlock_29)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_31)).Add((global::Avalonia.Controls.Control)textBlock_29);
                global::Avalonia.Controls.TextBlock textBlock_31 = textBlock_29;
                textBlock_5 = textBlock_31;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_32 = textBlock_31;
                global::Avalonia.Controls.TextBlock textBlock_33 = textBlock_31;
                global::Avalonia.StyledProperty<string?> textProperty6 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text comes from the key Subscription.Field.SubscriberMessage, styled
                // with FieldLabel like the benefits label above it.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_4 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.SubscriberMessage" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_139 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_13 = dynamicResourceExtension_Set_4.ProvideValue(p_139);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_33).Bind(textProperty6, bindingBase_13);
                ((global::Avalonia.StyledElement)(textBlock_32)).Classes.Add("FieldLabel");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_31)).EndInit();
                global::Avalonia.Controls.Controls controls_34 = ((global::Avalonia.Controls.Panel)(stackPanel_15)).Children;
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_2 = new  global::Material.Icons.Avalonia.MaterialIcon();
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_3 = materialIcon_2;
                ((System.ComponentModel.ISupportInitialize)(materialIcon_2)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_34)).Add((global::Avalonia.Controls.Control)materialIcon_2);
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_5 = materialIcon_2;
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_6 = materialIcon_5;
                xamlIlContext.PushParent(materialIcon_6);
                // The info icon is 14 by 14 and its Foreground is a fixed colour built from a
                // packed ARGB value. As a local value it is not changed by theme or style
                // resources.
                materialIcon_6.Kind = global::Material.Icons.MaterialIconKind.InformationOutline;
                ((global::Avalonia.Layout.Layoutable)(materialIcon_6)).Width = 14D;
                ((global::Avalonia.Layout.Layoutable)(materialIcon_6)).Height = 14D;
                ((global::Avalonia.Controls.Primitives.TemplatedControl)(materialIcon_6)).Foreground = new  global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(global::Avalonia.Media.Color.FromUInt32(4290098613U));
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_8 = materialIcon_5;
                // The icon's tooltip text comes from Subscription.SubscriberMessage.ToolTip. The
                // tip is attached to the icon only, not to the label text, so hovering the label
                // shows nothing.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_5 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.SubscriberMessage.ToolTip" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_142 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = (global::Avalonia.AttachedProperty<object?>)global::CalveTro.Shared.Controls.AppToolTip.TipProperty;
                global::Avalonia.Data.BindingBase bindingBase_16 = dynamicResourceExtension_Set_5.ProvideValue(p_142);
                xamlIlContext.ProvideTargetProperty = default(object);
                global::CompiledAvaloniaXaml.XamlDynamicSetters.BindTip(materialIcon_8, bindingBase_16);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(materialIcon_5)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_16)).EndInit();
                global::Avalonia.Controls.Controls controls_36 = ((global::Avalonia.Controls.Panel)(grid_32)).Children;
                // The subscriber-message editor goes in row 1 of its block, under the label row,
                // and fills the star row's height.
                global::Avalonia.Controls.TextBox textBox_21 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_14 = textBox_21;
                ((System.ComponentModel.ISupportInitialize)(textBox_21)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_36)).Add((global::Avalonia.Controls.Control)textBox_21);
                global::Avalonia.Controls.TextBox textBox_23 = textBox_21;
                textBox_5 = textBox_23;
                xamlIlContext.PushParent(textBox_5);
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)textBox_5, 1);
                global::Avalonia.Controls.TextBox textBox_24 = textBox_23;
                global::Avalonia.Controls.TextBox textBox_25 = textBox_23;
                ((global::Avalonia.StyledElement)(textBox_25)).Classes.Add("SubscriptionInput");
                ((global::Avalonia.StyledElement)(textBox_25)).Classes.Add("SubscriptionMultilineInput");
                ((global::Avalonia.StyledElement)(textBox_25)).Classes.Add("SubscriptionWelcomeInput");
                textBox_24.AcceptsReturn = true;
                textBox_24.TextWrapping = global::Avalonia.Media.TextWrapping.Wrap;
                global::Avalonia.StyledProperty<string?> textProperty7 = global::Avalonia.Controls.TextBox.TextProperty;
                // The box is bound two-way to WelcomeMsg with updates on each keystroke, so the
                // item sees every edit at once, line breaks included.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_17 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.WelcomeMsgProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                compiledBindingExtension_Set_17.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_17.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_145 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_146 = compiledBindingExtension_Set_17.ProvideValue(p_145);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_24).Bind(textProperty7, binding_146);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_23)).EndInit();
                // The message block and then the editors grid are popped and closed; the next
                // controls go back into the card grid.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_30)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_20)).EndInit();
                global::Avalonia.Controls.Controls controls_37 = ((global::Avalonia.Controls.Panel)(grid_6)).Children;
                // The second divider, in card row 3, separates the plan section from the editors
                // and shares the SubscriptionDivider class with the first divider.
                global::Avalonia.Controls.Border border_31 = new  global::Avalonia.Controls.Border();
                global::Avalonia.Controls.Border border_32 = border_31;
                ((System.ComponentModel.ISupportInitialize)(border_31)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_37)).Add((global::Avalonia.Controls.Control)border_31);
                global::Avalonia.Controls.Border border_34 = border_31;
                global::Avalonia.Controls.Border border_35 = border_34;
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)border_35, 3);
                ((global::Avalonia.StyledElement)(border_35)).Classes.Add("SubscriptionDivider");
                ((System.ComponentModel.ISupportInitialize)(border_34)).EndInit();
                global::Avalonia.Controls.Controls controls_38 = ((global::Avalonia.Controls.Panel)(grid_6)).Children;
                // The plan section sits in card row 2. It stacks the season plan button above the
                // two pricing panels, of which only one is visible at a time.
                global::Avalonia.Controls.StackPanel stackPanel_18 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_19 = stackPanel_18;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_18)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_38)).Add((global::Avalonia.Controls.Control)stackPanel_18);
                global::Avalonia.Controls.StackPanel stackPanel_21 = stackPanel_18;
                stackPanel_5 = stackPanel_21;
                xamlIlContext.PushParent(stackPanel_5);
                global::Avalonia.Controls.Grid.SetRow((global::Avalonia.Controls.Control)stackPanel_5, 2);
                // Its Height is fixed at 150, so the Auto row 2 stays 150 tall whichever pricing
                // panel is visible. Switching IsSeason therefore does not move the divider or the
                // editors below. Content taller than 150 gets no extra room.
                stackPanel_5.Height = 150D;
                stackPanel_5.Spacing = 8D;
                global::Avalonia.Controls.StackPanel stackPanel_22 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_40 = ((global::Avalonia.Controls.Panel)(stackPanel_22)).Children;
                // The season plan button is the first child of the plan section. It is stretched
                // to the section's width, with its content centred vertically by the assignments
                // after its brushes.
                global::CalveTro.Shared.Controls.TintButton tintButton_18 = new  global::CalveTro.Shared.Controls.TintButton();
                global::CalveTro.Shared.Controls.TintButton tintButton_20 = tintButton_18;
                ((System.ComponentModel.ISupportInitialize)(tintButton_18)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_40)).Add((global::Avalonia.Controls.Control)tintButton_18);
                global::CalveTro.Shared.Controls.TintButton tintButton_21 = tintButton_18;
                tintButton_4 = tintButton_21;
                xamlIlContext.PushParent(tintButton_4);
                global::CalveTro.Shared.Controls.TintButton tintButton_22 = tintButton_21;
                global::CalveTro.Shared.Controls.TintButton tintButton_23 = tintButton_22;
                ((global::Avalonia.StyledElement)(tintButton_23)).Classes.Add("SubscriptionToggleButton");
                ((global::Avalonia.StyledElement)(tintButton_23)).Classes.Add("SeasonPlanButton");
                global::CalveTro.Shared.Controls.TintButton tintButton_24 = tintButton_22;
                // Active follows IsSeason, the same property that picks the visible pricing panel. The
                // button's lit state therefore always matches the panel below it, whatever
                // OnSeasonPlanButtonClicked does with the click.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_18 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsSeasonProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_154 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:active";
                global::Avalonia.Data.CompiledBinding binding_157 = compiledBindingExtension_Set_18.ProvideValue(p_154);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_157;
                global::Avalonia.StyledElementExtensions.BindClass(tintButton_24, "active" , bindingBase, null);
                global::CalveTro.Shared.Controls.TintButton tintButton_25 = tintButton_22;
                // Its Content is a fixed label from Subscription.Field.SeasonalPlan, not a bound
                // state text, so the label reads the same in both modes; only the active class and
                // the bound brushes show which plan is current.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_6 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.SeasonalPlan" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_157 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = (global::Avalonia.StyledProperty<object?>)global::Avalonia.Controls.ContentControl.ContentProperty;
                global::Avalonia.Data.BindingBase bindingBase_19 = dynamicResourceExtension_Set_6.ProvideValue(p_157);
                xamlIlContext.ProvideTargetProperty = default(object);
                global::CompiledAvaloniaXaml.XamlDynamicSetters.BindContent(tintButton_25, bindingBase_19);
                ((global::Avalonia.Interactivity.Interactive)(tintButton_22)).AddHandler(global::Avalonia.Controls.Button.ClickEvent, new global::System.EventHandler<global::Avalonia.Interactivity.RoutedEventArgs> (xamlIlContext.RootObject.OnSeasonPlanButtonClicked), global::Avalonia.Interactivity.RoutingStrategies.Direct | global::Avalonia.Interactivity.RoutingStrategies.Bubble, false);
                // Clicks go to the page's OnSeasonPlanButtonClicked, with the same routing and
                // handled-event rule as the status toggle. IsEnabled, bound next, is the button's
                // own property, so while CanEditSeasonMode is false the button is disabled and
                // raises no Click at all.
                global::CalveTro.Shared.Controls.TintButton tintButton_28 = tintButton_22;
                global::Avalonia.StyledProperty<bool> isEnabledProperty = global::Avalonia.Input.InputElement.IsEnabledProperty;
                // The season plan button has its own enabled source, CanEditSeasonMode. It is separate from the
                // price boxes' CanEditMonthlyPrice and CanEditSeasonPrices, so switching the plan can stay possible while prices
                // are locked, or be blocked on its own.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_19 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CanEditSeasonModeProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_159 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Data.CompiledBinding binding_162 = compiledBindingExtension_Set_19.ProvideValue(p_159);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_28).Bind(isEnabledProperty, binding_162);
                global::CalveTro.Shared.Controls.TintButton tintButton_30 = tintButton_22;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> normalBackgroundProperty1 = global::CalveTro.Shared.Controls.TintButton.NormalBackgroundProperty;
                // Background and border read SeasonPlanBackground and SeasonPlanBorderBrush for
                // both the normal and the pointer-over state. As with the status toggle, hovering
                // does not change its look; only the item changing those values does.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_20 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonPlanBackgroundProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_161 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.NormalBackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_167 = compiledBindingExtension_Set_20.ProvideValue(p_161);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_30).Bind(normalBackgroundProperty1, binding_167);
                global::CalveTro.Shared.Controls.TintButton tintButton_32 = tintButton_22;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> pointerOverBackgroundProperty1 = global::CalveTro.Shared.Controls.TintButton.PointerOverBackgroundProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_21 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonPlanBackgroundProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_164 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBackgroundProperty;
                global::Avalonia.Data.CompiledBinding binding_169 = compiledBindingExtension_Set_21.ProvideValue(p_164);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_32).Bind(pointerOverBackgroundProperty1, binding_169);
                global::CalveTro.Shared.Controls.TintButton tintButton_34 = tintButton_22;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> normalBorderBrushProperty1 = global::CalveTro.Shared.Controls.TintButton.NormalBorderBrushProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_22 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonPlanBorderBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_167 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.NormalBorderBrushProperty;
                global::Avalonia.Data.CompiledBinding binding_174 = compiledBindingExtension_Set_22.ProvideValue(p_167);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_34).Bind(normalBorderBrushProperty1, binding_174);
                global::CalveTro.Shared.Controls.TintButton tintButton_36 = tintButton_22;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IBrush?> pointerOverBorderBrushProperty1 = global::CalveTro.Shared.Controls.TintButton.PointerOverBorderBrushProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_23 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonPlanBorderBrushProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_170 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::CalveTro.Shared.Controls.TintButton.PointerOverBorderBrushProperty;
                global::Avalonia.Data.CompiledBinding binding_176 = compiledBindingExtension_Set_23.ProvideValue(p_170);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)tintButton_36).Bind(pointerOverBorderBrushProperty1, binding_176);
                ((global::Avalonia.Controls.ContentControl)(tintButton_22)).VerticalContentAlignment = global::Avalonia.Layout.VerticalAlignment.Center;
                ((global::Avalonia.Layout.Layoutable)(tintButton_22)).HorizontalAlignment = global::Avalonia.Layout.HorizontalAlignment.Stretch;
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(tintButton_21)).EndInit();
                global::Avalonia.Controls.Controls controls_42 = ((global::Avalonia.Controls.Panel)(stackPanel_22)).Children;
                // The monthly pricing panel is visible only while IsSeason is false. The seasonal
                // panel further down binds IsVisible to IsSeason directly, so exactly one of the
                // two shows at any time. Example: IsSeason true hides this panel and shows the
                // seasonal price pair.
                global::Avalonia.Controls.StackPanel stackPanel_24 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_25 = stackPanel_24;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_24)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_42)).Add((global::Avalonia.Controls.Control)stackPanel_24);
                global::Avalonia.Controls.StackPanel stackPanel_27 = stackPanel_24;
                stackPanel_5 = stackPanel_27;
                xamlIlContext.PushParent(stackPanel_5);
                global::Avalonia.Controls.StackPanel stackPanel_28 = stackPanel_27;
                global::Avalonia.Controls.StackPanel stackPanel_29 = stackPanel_28;
                global::Avalonia.StyledProperty<bool> isVisibleProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_24 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsSeasonProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_180 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Data.CompiledBinding binding_184 = compiledBindingExtension_Set_24.ProvideValue(p_180);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)stackPanel_29).Bind(isVisibleProperty, binding_184);
                // The label, box and locked hint are stacked 4 pixels apart, tighter than the 8
                // pixels the seasonal panel uses.
                stackPanel_29.Spacing = 4D;
                global::Avalonia.Controls.StackPanel stackPanel_30 = stackPanel_28;
                global::Avalonia.Controls.StackPanel stackPanel_31 = stackPanel_28;
                global::Avalonia.Controls.Controls controls_44 = ((global::Avalonia.Controls.Panel)(stackPanel_28)).Children;
                global::Avalonia.Controls.TextBlock textBlock_34 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_30 = textBlock_34;
                ((System.ComponentModel.ISupportInitialize)(textBlock_34)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_44)).Add((global::Avalonia.Controls.Control)textBlock_34);
                global::Avalonia.Controls.TextBlock textBlock_36 = textBlock_34;
                textBlock_5 = textBlock_36;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_37 = textBlock_36;
                global::Avalonia.Controls.TextBlock textBlock_38 = textBlock_36;
                global::Avalonia.StyledProperty<string?> textProperty8 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text comes from the key Subscription.Field.MonthlyPrice, with the
                // FieldLabel style.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_7 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.MonthlyPrice" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_188 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_22 = dynamicResourceExtension_Set_7.ProvideValue(p_188);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_38).Bind(textProperty8, bindingBase_22);
                ((global::Avalonia.StyledElement)(textBlock_37)).Classes.Add("FieldLabel");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_36)).EndInit();
                global::Avalonia.Controls.Controls controls_47 = ((global::Avalonia.Controls.Panel)(stackPanel_28)).Children;
                // The monthly price editor sits under its label.
                global::Avalonia.Controls.TextBox textBox_29 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_26 = textBox_29;
                ((System.ComponentModel.ISupportInitialize)(textBox_29)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_47)).Add((global::Avalonia.Controls.Control)textBox_29);
                global::Avalonia.Controls.TextBox textBox_31 = textBox_29;
                textBox_5 = textBox_31;
                xamlIlContext.PushParent(textBox_5);
                global::Avalonia.Controls.TextBox textBox_32 = textBox_31;
                global::Avalonia.Controls.TextBox textBox_33 = textBox_31;
                ((global::Avalonia.StyledElement)(textBox_33)).Classes.Add("SubscriptionInput");
                ((global::Avalonia.StyledElement)(textBox_33)).Classes.Add("SubscriptionPriceInput");
                global::Avalonia.Controls.TextBox textBox_34 = textBox_32;
                // InvalidInput is present while IsMonthlyPriceValid is false. The seasonal and
                // minimum price boxes use the same class name, so one error style covers all three
                // price boxes.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_25 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsMonthlyPriceValidProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_192 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:InvalidInput";
                global::Avalonia.Data.CompiledBinding binding_196 = compiledBindingExtension_Set_25.ProvideValue(p_192);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_196;
                global::Avalonia.StyledElementExtensions.BindClass(textBox_34, "InvalidInput" , bindingBase, null);
                global::Avalonia.Controls.TextBox textBox_37 = textBox_32;
                global::Avalonia.StyledProperty<global::Avalonia.Styling.ControlTheme?> themeProperty = global::Avalonia.StyledElement.ThemeProperty;
                // The theme is looked up dynamically by the resource key NonErrorTextBox, so the
                // box follows that resource if it changes. All three price boxes use it, while the
                // title, benefits and message boxes keep their default theme.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_8 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "NonErrorTextBox" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_195 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.StyledElement.ThemeProperty;
                global::Avalonia.Data.BindingBase bindingBase_25 = dynamicResourceExtension_Set_8.ProvideValue(p_195);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_37).Bind(themeProperty, bindingBase_25);
                global::Avalonia.Controls.TextBox textBox_41 = textBox_32;
                global::Avalonia.StyledProperty<bool> isEnabledProperty1 = global::Avalonia.Input.InputElement.IsEnabledProperty;
                // The monthly price box alone reads CanEditMonthlyPrice for IsEnabled. The seasonal price and
                // minimum price boxes share CanEditSeasonPrices instead, so the two pricing modes can be locked
                // independently of each other.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_26 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CanEditMonthlyPriceProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_199 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Data.CompiledBinding binding_201 = compiledBindingExtension_Set_26.ProvideValue(p_199);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_41).Bind(isEnabledProperty1, binding_201);
                global::Avalonia.StyledProperty<string?> textProperty9 = global::Avalonia.Controls.TextBox.TextProperty;
                // The box edits MonthlyPriceText. Nothing in this tree parses or checks the text,
                // so the InvalidInput class is the only error feedback, and it depends entirely on
                // the item updating IsMonthlyPriceValid.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_27 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.MonthlyPriceTextProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                compiledBindingExtension_Set_27.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_27.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_203 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_204 = compiledBindingExtension_Set_27.ProvideValue(p_203);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_32).Bind(textProperty9, binding_204);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_31)).EndInit();
                global::Avalonia.Controls.Controls controls_48 = ((global::Avalonia.Controls.Panel)(stackPanel_28)).Children;
                // This locked hint, with text from Subscription.SubscribersLocked, is shown only
                // while HasSubscribers is true. A second copy sits at the end of the seasonal
                // panel, so the hint appears once in whichever mode is showing. Example:
                // HasSubscribers true with IsSeason false shows only this copy.
                global::Avalonia.Controls.TextBlock textBlock_39 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_35 = textBlock_39;
                ((System.ComponentModel.ISupportInitialize)(textBlock_39)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_48)).Add((global::Avalonia.Controls.Control)textBlock_39);
                global::Avalonia.Controls.TextBlock textBlock_41 = textBlock_39;
                textBlock_5 = textBlock_41;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_42 = textBlock_41;
                global::Avalonia.Controls.TextBlock textBlock_43 = textBlock_41;
                global::Avalonia.StyledProperty<string?> textProperty10 = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_9 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.SubscribersLocked" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_207 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_28 = dynamicResourceExtension_Set_9.ProvideValue(p_207);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_43).Bind(textProperty10, bindingBase_28);
                ((global::Avalonia.StyledElement)(textBlock_42)).Classes.Add("FieldHint");
                global::Avalonia.StyledProperty<bool> isVisibleProperty1 = global::Avalonia.Visual.IsVisibleProperty;
                // Visibility follows HasSubscribers alone. It is bound separately from the box's
                // CanEditMonthlyPrice, so the hint and the box's enabled state stay in step only
                // if the item keeps them so.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_28 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.HasSubscribersProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_210 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Data.CompiledBinding binding_214 = compiledBindingExtension_Set_28.ProvideValue(p_210);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_42).Bind(isVisibleProperty1, binding_214);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_41)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_27)).EndInit();
                global::Avalonia.Controls.Controls controls_50 = ((global::Avalonia.Controls.Panel)(stackPanel_22)).Children;
                // The seasonal pricing panel is visible while IsSeason is true. Its hint, the
                // price pair and its locked hint are stacked 8 pixels apart.
                global::Avalonia.Controls.StackPanel stackPanel_32 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_33 = stackPanel_32;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_32)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_50)).Add((global::Avalonia.Controls.Control)stackPanel_32);
                global::Avalonia.Controls.StackPanel stackPanel_35 = stackPanel_32;
                stackPanel_5 = stackPanel_35;
                xamlIlContext.PushParent(stackPanel_5);
                global::Avalonia.Controls.StackPanel stackPanel_36 = stackPanel_35;
                global::Avalonia.Controls.StackPanel stackPanel_37 = stackPanel_36;
                global::Avalonia.StyledProperty<bool> isVisibleProperty2 = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_29 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsSeasonProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_214 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Data.CompiledBinding binding_218 = compiledBindingExtension_Set_29.ProvideValue(p_214);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)stackPanel_37).Bind(isVisibleProperty2, binding_218);
                stackPanel_37.Spacing = 8D;
                global::Avalonia.Controls.StackPanel stackPanel_38 = stackPanel_36;
                global::Avalonia.Controls.StackPanel stackPanel_39 = stackPanel_36;
                global::Avalonia.Controls.Controls controls_52 = ((global::Avalonia.Controls.Panel)(stackPanel_36)).Children;
                global::Avalonia.Controls.TextBlock textBlock_44 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_40 = textBlock_44;
                ((System.ComponentModel.ISupportInitialize)(textBlock_44)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_52)).Add((global::Avalonia.Controls.Control)textBlock_44);
                global::Avalonia.Controls.TextBlock textBlock_46 = textBlock_44;
                textBlock_5 = textBlock_46;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_47 = textBlock_46;
                global::Avalonia.Controls.TextBlock textBlock_48 = textBlock_46;
                global::Avalonia.StyledProperty<string?> textProperty11 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The hint text comes only from the Subscription.CurrentSeasonEndAt resource. No
                // value from the item is bound into it, so every tier card shows the same text
                // here.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_10 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.CurrentSeasonEndAt" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_222 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_31 = dynamicResourceExtension_Set_10.ProvideValue(p_222);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_48).Bind(textProperty11, bindingBase_31);
                ((global::Avalonia.StyledElement)(textBlock_47)).Classes.Add("FieldHint");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_46)).EndInit();
                global::Avalonia.Controls.Controls controls_55 = ((global::Avalonia.Controls.Panel)(stackPanel_36)).Children;
                global::Avalonia.Controls.Grid grid_36 = new  global::Avalonia.Controls.Grid();
                global::Avalonia.Controls.Grid grid_37 = grid_36;
                ((System.ComponentModel.ISupportInitialize)(grid_36)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_55)).Add((global::Avalonia.Controls.Control)grid_36);
                global::Avalonia.Controls.Grid grid_38 = grid_36;
                grid_5 = grid_38;
                xamlIlContext.PushParent(grid_5);
                global::Avalonia.Controls.Grid grid_39 = grid_38;
                global::Avalonia.Controls.Grid grid_40 = grid_38;
                // Two equal star columns with 8 pixels between them. Example: 408 pixels of width
                // leaves 400 after spacing, giving 200 per column, with the seasonal price on the
                // left and the minimum price on the right.
                global::Avalonia.Controls.ColumnDefinitions columnDefinitions_2 = new  global::Avalonia.Controls.ColumnDefinitions();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_2)).Capacity = 2;
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_2)).Add(new  global::Avalonia.Controls.ColumnDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.ColumnDefinition>)(columnDefinitions_2)).Add(new  global::Avalonia.Controls.ColumnDefinition(new global::Avalonia.Controls.GridLength(1, global::Avalonia.Controls.GridUnitType.Star ) ));
                grid_40.ColumnDefinitions = columnDefinitions_2;
                grid_39.ColumnSpacing = 8D;
                global::Avalonia.Controls.Controls controls_57 = ((global::Avalonia.Controls.Panel)(grid_38)).Children;
                // The left column holds a label over the seasonal price box, 4 pixels apart; no
                // column is set, so it stays in column 0.
                global::Avalonia.Controls.StackPanel stackPanel_41 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_42 = stackPanel_41;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_41)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_57)).Add((global::Avalonia.Controls.Control)stackPanel_41);
                global::Avalonia.Controls.StackPanel stackPanel_44 = stackPanel_41;
                stackPanel_5 = stackPanel_44;
                xamlIlContext.PushParent(stackPanel_5);
                stackPanel_5.Spacing = 4D;
                global::Avalonia.Controls.StackPanel stackPanel_45 = stackPanel_5;
                global::Avalonia.Controls.StackPanel stackPanel_46 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_59 = ((global::Avalonia.Controls.Panel)(stackPanel_5)).Children;
                global::Avalonia.Controls.TextBlock textBlock_49 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_45 = textBlock_49;
                ((System.ComponentModel.ISupportInitialize)(textBlock_49)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_59)).Add((global::Avalonia.Controls.Control)textBlock_49);
                global::Avalonia.Controls.TextBlock textBlock_51 = textBlock_49;
                textBlock_5 = textBlock_51;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_52 = textBlock_51;
                global::Avalonia.Controls.TextBlock textBlock_53 = textBlock_51;
                global::Avalonia.StyledProperty<string?> textProperty12 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text comes from the key Subscription.Field.SeasonPrice; unlike the
                // minimum price label, it has no info icon beside it.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_11 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.SeasonPrice" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_226 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_34 = dynamicResourceExtension_Set_11.ProvideValue(p_226);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_53).Bind(textProperty12, bindingBase_34);
                ((global::Avalonia.StyledElement)(textBlock_52)).Classes.Add("FieldLabel");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_51)).EndInit();
                global::Avalonia.Controls.Controls controls_62 = ((global::Avalonia.Controls.Panel)(stackPanel_45)).Children;
                // The seasonal price editor carries the same classes as the monthly box, so the
                // shared price-input styles apply to it.
                global::Avalonia.Controls.TextBox textBox_35 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_27 = textBox_35;
                ((System.ComponentModel.ISupportInitialize)(textBox_35)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_62)).Add((global::Avalonia.Controls.Control)textBox_35);
                global::Avalonia.Controls.TextBox textBox_38 = textBox_35;
                textBox_5 = textBox_38;
                xamlIlContext.PushParent(textBox_5);
                global::Avalonia.Controls.TextBox textBox_39 = textBox_38;
                global::Avalonia.Controls.TextBox textBox_40 = textBox_38;
                ((global::Avalonia.StyledElement)(textBox_40)).Classes.Add("SubscriptionInput");
                ((global::Avalonia.StyledElement)(textBox_40)).Classes.Add("SubscriptionPriceInput");
                global::Avalonia.Controls.TextBox textBox_42 = textBox_39;
                // The seasonal price box is marked invalid while IsSeasonTotalPriceValid is false. This is independent
                // of the minimum price flag IsSeasonMinPriceValid, so both boxes can be flagged at once.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_30 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsSeasonTotalPriceValidProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_230 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:InvalidInput";
                global::Avalonia.Data.CompiledBinding binding_234 = compiledBindingExtension_Set_30.ProvideValue(p_230);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_234;
                global::Avalonia.StyledElementExtensions.BindClass(textBox_42, "InvalidInput" , bindingBase, null);
                global::Avalonia.Controls.TextBox textBox_45 = textBox_39;
                global::Avalonia.StyledProperty<global::Avalonia.Styling.ControlTheme?> themeProperty1 = global::Avalonia.StyledElement.ThemeProperty;
                // It gets the same NonErrorTextBox theme as the monthly box, looked up by key in
                // the same way.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_12 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "NonErrorTextBox" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_233 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.StyledElement.ThemeProperty;
                global::Avalonia.Data.BindingBase bindingBase_37 = dynamicResourceExtension_Set_12.ProvideValue(p_233);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_45).Bind(themeProperty1, bindingBase_37);
                global::Avalonia.Controls.TextBox textBox_49 = textBox_39;
                global::Avalonia.StyledProperty<bool> isEnabledProperty2 = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_31 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CanEditSeasonPricesProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_237 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Data.CompiledBinding binding_239 = compiledBindingExtension_Set_31.ProvideValue(p_237);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_49).Bind(isEnabledProperty2, binding_239);
                global::Avalonia.StyledProperty<string?> textProperty13 = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_32 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonTotalPriceTextProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                // The seasonal price writes back per keystroke, as the monthly price does. Its
                // invalid flag IsSeasonTotalPriceValid can flip on every character.
                compiledBindingExtension_Set_32.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_32.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_241 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_242 = compiledBindingExtension_Set_32.ProvideValue(p_241);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_39).Bind(textProperty13, binding_242);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_38)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_44)).EndInit();
                global::Avalonia.Controls.Controls controls_64 = ((global::Avalonia.Controls.Panel)(grid_38)).Children;
                // The right column is set to column 1. It stacks a label row with an info icon
                // above the minimum price box, 4 pixels apart.
                global::Avalonia.Controls.StackPanel stackPanel_47 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_48 = stackPanel_47;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_47)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_64)).Add((global::Avalonia.Controls.Control)stackPanel_47);
                global::Avalonia.Controls.StackPanel stackPanel_50 = stackPanel_47;
                stackPanel_5 = stackPanel_50;
                xamlIlContext.PushParent(stackPanel_5);
                global::Avalonia.Controls.Grid.SetColumn((global::Avalonia.Controls.Control)stackPanel_5, 1);
                stackPanel_5.Spacing = 4D;
                global::Avalonia.Controls.StackPanel stackPanel_51 = stackPanel_5;
                global::Avalonia.Controls.StackPanel stackPanel_52 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_66 = ((global::Avalonia.Controls.Panel)(stackPanel_5)).Children;
                // The label row is horizontal, with label and icon 5 pixels apart, matching the
                // subscriber-message label row.
                global::Avalonia.Controls.StackPanel stackPanel_53 = new  global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel stackPanel_54 = stackPanel_53;
                ((System.ComponentModel.ISupportInitialize)(stackPanel_53)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_66)).Add((global::Avalonia.Controls.Control)stackPanel_53);
                global::Avalonia.Controls.StackPanel stackPanel_56 = stackPanel_53;
                stackPanel_5 = stackPanel_56;
                xamlIlContext.PushParent(stackPanel_5);
                stackPanel_5.Orientation = global::Avalonia.Layout.Orientation.Horizontal;
                stackPanel_5.Spacing = 5D;
                global::Avalonia.Controls.StackPanel stackPanel_57 = stackPanel_5;
                global::Avalonia.Controls.StackPanel stackPanel_58 = stackPanel_5;
                global::Avalonia.Controls.Controls controls_68 = ((global::Avalonia.Controls.Panel)(stackPanel_5)).Children;
                global::Avalonia.Controls.TextBlock textBlock_54 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_50 = textBlock_54;
                ((System.ComponentModel.ISupportInitialize)(textBlock_54)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_68)).Add((global::Avalonia.Controls.Control)textBlock_54);
                global::Avalonia.Controls.TextBlock textBlock_56 = textBlock_54;
                textBlock_5 = textBlock_56;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_57 = textBlock_56;
                global::Avalonia.Controls.TextBlock textBlock_58 = textBlock_56;
                global::Avalonia.StyledProperty<string?> textProperty14 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The label text comes from the key Subscription.Field.MinimumPrice, with the
                // FieldLabel style.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_13 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.MinimumPrice" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_249 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_40 = dynamicResourceExtension_Set_13.ProvideValue(p_249);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_58).Bind(textProperty14, bindingBase_40);
                ((global::Avalonia.StyledElement)(textBlock_57)).Classes.Add("FieldLabel");
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_56)).EndInit();
                global::Avalonia.Controls.Controls controls_70 = ((global::Avalonia.Controls.Panel)(stackPanel_57)).Children;
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_11 = new  global::Material.Icons.Avalonia.MaterialIcon();
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_12 = materialIcon_11;
                ((System.ComponentModel.ISupportInitialize)(materialIcon_11)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_70)).Add((global::Avalonia.Controls.Control)materialIcon_11);
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_14 = materialIcon_11;
                materialIcon_6 = materialIcon_14;
                xamlIlContext.PushParent(materialIcon_6);
                // This is the same 14-pixel info icon with the same fixed colour as on the
                // subscriber-message label. The colour value appears twice, so changing it means
                // editing both icons.
                materialIcon_6.Kind = global::Material.Icons.MaterialIconKind.InformationOutline;
                ((global::Avalonia.Layout.Layoutable)(materialIcon_6)).Width = 14D;
                ((global::Avalonia.Layout.Layoutable)(materialIcon_6)).Height = 14D;
                ((global::Avalonia.Controls.Primitives.TemplatedControl)(materialIcon_6)).Foreground = new  global::Avalonia.Media.Immutable.ImmutableSolidColorBrush(global::Avalonia.Media.Color.FromUInt32(4290098613U));
                global::Material.Icons.Avalonia.MaterialIcon materialIcon_16 = materialIcon_14;
                // Its tooltip key is Subscription.Field.MinimumPrice.ToolTip, attached to the icon
                // and not to the label or the box.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_14 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.Field.MinimumPrice.ToolTip" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_252 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = (global::Avalonia.AttachedProperty<object?>)global::CalveTro.Shared.Controls.AppToolTip.TipProperty;
                global::Avalonia.Data.BindingBase bindingBase_43 = dynamicResourceExtension_Set_14.ProvideValue(p_252);
                xamlIlContext.ProvideTargetProperty = default(object);
                global::CompiledAvaloniaXaml.XamlDynamicSetters.BindTip(materialIcon_16, bindingBase_43);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(materialIcon_14)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_58)).EndInit();
                global::Avalonia.Controls.Controls controls_72 = ((global::Avalonia.Controls.Panel)(stackPanel_51)).Children;
                // The minimum price editor sits under its label row.
                global::Avalonia.Controls.TextBox textBox_43 = new  global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox textBox_30 = textBox_43;
                ((System.ComponentModel.ISupportInitialize)(textBox_43)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_72)).Add((global::Avalonia.Controls.Control)textBox_43);
                global::Avalonia.Controls.TextBox textBox_46 = textBox_43;
                textBox_5 = textBox_46;
                xamlIlContext.PushParent(textBox_5);
                // It carries the same classes and theme as the other two price boxes, so the price
                // styles reach all three alike.
                global::Avalonia.Controls.TextBox textBox_47 = textBox_46;
                global::Avalonia.Controls.TextBox textBox_48 = textBox_46;
                ((global::Avalonia.StyledElement)(textBox_48)).Classes.Add("SubscriptionInput");
                ((global::Avalonia.StyledElement)(textBox_48)).Classes.Add("SubscriptionPriceInput");
                global::Avalonia.Controls.TextBox textBox_50 = textBox_47;
                // The minimum price box is marked invalid while IsSeasonMinPriceValid is false. A seasonal price
                // below the minimum shows only if the source lowers IsSeasonTotalPriceValid or IsSeasonMinPriceValid; nothing in this
                // tree compares the two boxes.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_33 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.IsSeasonMinPriceValidProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_256 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = "class:InvalidInput";
                global::Avalonia.Data.CompiledBinding binding_260 = compiledBindingExtension_Set_33.ProvideValue(p_256);
                xamlIlContext.ProvideTargetProperty = default(object);
                bindingBase = binding_260;
                global::Avalonia.StyledElementExtensions.BindClass(textBox_50, "InvalidInput" , bindingBase, null);
                global::Avalonia.Controls.TextBox textBox_53 = textBox_47;
                global::Avalonia.StyledProperty<global::Avalonia.Styling.ControlTheme?> themeProperty2 = global::Avalonia.StyledElement.ThemeProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_15 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "NonErrorTextBox" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_259 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.StyledElement.ThemeProperty;
                global::Avalonia.Data.BindingBase bindingBase_46 = dynamicResourceExtension_Set_15.ProvideValue(p_259);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_53).Bind(themeProperty2, bindingBase_46);
                global::Avalonia.Controls.TextBox textBox_57 = textBox_47;
                global::Avalonia.StyledProperty<bool> isEnabledProperty3 = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_34 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.CanEditSeasonPricesProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_263 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Input.InputElement.IsEnabledProperty;
                global::Avalonia.Data.CompiledBinding binding_265 = compiledBindingExtension_Set_34.ProvideValue(p_263);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_57).Bind(isEnabledProperty3, binding_265);
                global::Avalonia.StyledProperty<string?> textProperty15 = global::Avalonia.Controls.TextBox.TextProperty;
                // SeasonMinPriceText is updated two-way on each keystroke, so the item can
                // recompute IsSeasonMinPriceValid, and with it this box's InvalidInput class,
                // after every character.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_35 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.SeasonMinPriceTextProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                compiledBindingExtension_Set_35.Mode = global::Avalonia.Data.BindingMode.TwoWay;
                compiledBindingExtension_Set_35.UpdateSourceTrigger = global::Avalonia.Data.UpdateSourceTrigger.PropertyChanged;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_267 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Data.CompiledBinding binding_268 = compiledBindingExtension_Set_35.ProvideValue(p_267);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBox_47).Bind(textProperty15, binding_268);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBox_46)).EndInit();
                // The minimum price column, then the two-column price grid, are popped and closed
                // before the seasonal panel's last child is added.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_50)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_36)).EndInit();
                global::Avalonia.Controls.Controls controls_82 = ((global::Avalonia.Controls.Panel)(stackPanel_36)).Children;
                // The second locked hint is the last child of the seasonal panel, with the same
                // key, class and HasSubscribers visibility as the one in the monthly panel. A
                // change to one hint has to be repeated in the other to keep both modes alike.
                global::Avalonia.Controls.TextBlock textBlock_64 = new  global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock textBlock_65 = textBlock_64;
                ((System.ComponentModel.ISupportInitialize)(textBlock_64)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(controls_82)).Add((global::Avalonia.Controls.Control)textBlock_64);
                global::Avalonia.Controls.TextBlock textBlock_66 = textBlock_64;
                textBlock_5 = textBlock_66;
                xamlIlContext.PushParent(textBlock_5);
                global::Avalonia.Controls.TextBlock textBlock_67 = textBlock_66;
                global::Avalonia.Controls.TextBlock textBlock_68 = textBlock_66;
                global::Avalonia.StyledProperty<string?> textProperty17 = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension dynamicResourceExtension_Set_18 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension( "Subscription.SubscribersLocked" );
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_300 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Data.BindingBase bindingBase_53 = dynamicResourceExtension_Set_18.ProvideValue(p_300);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_68).Bind(textProperty17, bindingBase_53);
                ((global::Avalonia.StyledElement)(textBlock_67)).Classes.Add("FieldHint");
                global::Avalonia.StyledProperty<bool> isVisibleProperty4 = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension compiledBindingExtension_Set_42 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Data.CompiledBindingPathBuilder().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.HasSubscribersProperty(), global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor ).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::CalveTro.Creator.Views.SubscriptionPage > p_301 = xamlIlContext;
                xamlIlContext.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Data.CompiledBinding binding_296 = compiledBindingExtension_Set_42.ProvideValue(p_301);
                xamlIlContext.ProvideTargetProperty = default(object);
                ((global::Avalonia.AvaloniaObject)textBlock_67).Bind(isVisibleProperty4, binding_296);
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(textBlock_66)).EndInit();
                // The pops close, in order, the seasonal panel, the plan section and the card
                // grid. Each EndInit follows its pop so every container finishes after its
                // children.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_35)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(stackPanel_21)).EndInit();
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(grid_4)).EndInit();
                // The last pop takes the card root off the parent stack. EndInit on _2, the same
                // Border as __root, completes the root's initialization after every descendant has
                // finished.
                xamlIlContext.PopParent();
                ((System.ComponentModel.ISupportInitialize)(_2)).EndInit();
                // The root Border is returned as object, with all bindings attached; their values
                // come from whatever DataContext the card receives where it is hosted.
                return _;
            }
        }
    }
}
