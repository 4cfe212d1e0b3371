// Stand-in runtime types for the decompiled XamlIl code kept in this project: the en-US
// dictionary (EnUsLocale.cs) and the subscription tier card (Views/SubscriptionPage.TierCard.cs). They
// supply the service-provider context, the compiled-binding property infos and the dynamic setters
// that the XAML compiler would otherwise generate.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Core;
using Avalonia.Markup.Xaml;
using Avalonia.Markup.Xaml.XamlIl.Runtime;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Controls;

namespace CompiledAvaloniaXaml
{
    public partial class EnUsLocale
    {
        /// <summary>
        /// Has no members but one shared instance, reached through Singleton.
        /// </summary>
        private sealed class NamespaceInfo
        {
            public static readonly NamespaceInfo Singleton = new();
        }
    }

    /// <summary>
    /// Holds the Context type that answers service queries while an object tree is loaded from
    /// XAML.
    /// </summary>
    public class XamlIlContext
    {
        /// <summary>
        /// Answers a service query with itself for each interface it implements, or with its own
        /// name scope for INameScope. Otherwise it returns the first static provider of the
        /// requested type, and failing that it asks the parent provider. It also keeps a stack of
        /// the objects being built.
        /// </summary>
        public class Context<TTarget> : IServiceProvider, IRootObjectProvider, IProvideValueTarget, IUriContext,
            IAvaloniaXamlIlParentStackProvider where TTarget : class
        {
            /// <summary>
            /// The enclosing provider. It is asked last in GetService, and also for the root object
            /// and the outer parents when this context lacks them.
            /// </summary>
            private readonly IServiceProvider? _parent;
            /// <summary>
            /// Searched in order, and the first instance of the requested type wins; a null
            /// argument becomes an empty array, so the search never runs on null.
            /// </summary>
            private readonly object[] _staticProviders;
            /// <summary>
            /// Parent stack in push order: the last element is the innermost object being built.
            /// </summary>
            private readonly List<object> _parents = [];

            /// <summary>
            /// Starts as null despite its type; while it stays null, the IRootObjectProvider view
            /// falls back to the parent's root object.
            /// </summary>
            public TTarget RootObject = null!;
            /// <summary>
            /// Holds an intermediate root object; the interface getter hands it out as it is, even
            /// when it is null.
            /// </summary>
            public object? IntermediateRoot;
            /// <summary>
            /// The object that markup extensions see as their target; PushParent and PopParent keep
            /// it equal to the top of the parent stack.
            /// </summary>
            public object? ProvideTargetObject;
            public object? ProvideTargetProperty;
            /// <summary>
            /// Each context gets a fresh scope, and GetService returns it for INameScope before any
            /// static provider is looked at.
            /// </summary>
            public INameScope AvaloniaNameScope = new NameScope();

            public Context(IServiceProvider? parent, object[]? staticProviders, string? baseUri)
            {
                _parent = parent;
                _staticProviders = staticProviders ?? [];
                // A null base URI leaves BaseUri null; any other string goes through the Uri
                // constructor, which throws UriFormatException unless it is a valid absolute URI.
                BaseUri = baseUri is null ? null! : new Uri(baseUri);
            }

            public Uri BaseUri { get; set; }

            /// <summary>
            /// Pushing also makes the object the current provide-value target.
            /// </summary>
            public void PushParent(object parent)
            {
                _parents.Add(parent);
                ProvideTargetObject = parent;
            }

            public void PopParent()
            {
                // Must follow a matching PushParent: on an empty stack, RemoveAt(-1) throws
                // ArgumentOutOfRangeException.
                _parents.RemoveAt(_parents.Count - 1);
                // The target falls back to the new top of the stack, or to null once the stack is
                // empty.
                ProvideTargetObject = _parents.Count > 0 ? _parents[^1] : null;
            }

            /// <summary>
            /// The lookup order is: this object, then the name scope, then the static providers,
            /// then the parent, and null if none match. For example, IUriContext returns this
            /// context, and INameScope returns AvaloniaNameScope.
            /// </summary>
            public object? GetService(Type serviceType)
            {
                if (serviceType.IsInstanceOfType(this))
                    return this;
                if (serviceType == typeof(INameScope))
                    return AvaloniaNameScope;
                return _staticProviders.FirstOrDefault(serviceType.IsInstanceOfType) ?? _parent?.GetService(serviceType);
            }

            /// <summary>
            /// Uses this context's root when it is set; otherwise it asks the parent for its root
            /// provider, and the result can still be null.
            /// </summary>
            object IRootObjectProvider.RootObject =>
                (object?)RootObject ?? (_parent?.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject!;

            object IRootObjectProvider.IntermediateRootObject => IntermediateRoot!;

            object IProvideValueTarget.TargetObject => ProvideTargetObject!;

            object IProvideValueTarget.TargetProperty => ProvideTargetProperty!;

            /// <summary>
            /// Lists the parents innermost first: this stack reversed, followed by the parent
            /// provider's list. For example, pushing A and then B yields B, A, and then the outer
            /// parents.
            /// </summary>
            IEnumerable<object> IAvaloniaXamlIlParentStackProvider.Parents =>
                Enumerable.Reverse(_parents).Concat(
                    (_parent?.GetService(typeof(IAvaloniaXamlIlParentStackProvider)) as IAvaloniaXamlIlParentStackProvider)?.Parents ?? []);
        }
    }

    /// <summary>The tier card's compiled-binding properties, one per SubscriptionTierCardViewModel member it binds.</summary>
    public static class XamlIlHelpers
    {
        /// <summary>
        /// Wraps getters and setters typed on the view model as object-based ClrPropertyInfo
        /// delegates. The cast throws InvalidCastException for any other object, and with no setter
        /// the property is read-only.
        /// </summary>
        private static IPropertyInfo P<T>(string name, Func<SubscriptionTierCardViewModel, T> get,
            Action<SubscriptionTierCardViewModel, T>? set = null) =>
            new ClrPropertyInfo(name, o => get((SubscriptionTierCardViewModel)o),
                set is null ? null : (o, v) => set((SubscriptionTierCardViewModel)o, (T)v!), typeof(T));

        /// <summary>
        /// Each call builds a new property info, and nothing is cached. The names come from nameof,
        /// so they follow renames of the view model members.
        /// </summary>
        public static IPropertyInfo IsEnabledProperty() => P(nameof(SubscriptionTierCardViewModel.IsEnabled), m => m.IsEnabled);
        public static IPropertyInfo CardBackgroundProperty() => P(nameof(SubscriptionTierCardViewModel.CardBackground), m => m.CardBackground);
        public static IPropertyInfo CardBorderBrushProperty() => P(nameof(SubscriptionTierCardViewModel.CardBorderBrush), m => m.CardBorderBrush);
        public static IPropertyInfo TierBadgeBrushProperty() => P(nameof(SubscriptionTierCardViewModel.TierBadgeBrush), m => m.TierBadgeBrush);
        public static IPropertyInfo TierBadgeTextProperty() => P(nameof(SubscriptionTierCardViewModel.TierBadgeText), m => m.TierBadgeText);
        public static IPropertyInfo TierBadgeTextBrushProperty() => P(nameof(SubscriptionTierCardViewModel.TierBadgeTextBrush), m => m.TierBadgeTextBrush);
        public static IPropertyInfo StatusTextProperty() => P(nameof(SubscriptionTierCardViewModel.StatusText), m => m.StatusText);
        public static IPropertyInfo TierStatusBackgroundProperty() => P(nameof(SubscriptionTierCardViewModel.TierStatusBackground), m => m.TierStatusBackground);
        public static IPropertyInfo TierStatusBorderBrushProperty() => P(nameof(SubscriptionTierCardViewModel.TierStatusBorderBrush), m => m.TierStatusBorderBrush);
        public static IPropertyInfo IsTitleValidProperty() => P(nameof(SubscriptionTierCardViewModel.IsTitleValid), m => m.IsTitleValid);
        /// <summary>
        /// Six properties get setters (Title, BenefitContent, WelcomeMsg and the three price
        /// texts), so bindings can write to them; all the others are read-only.
        /// </summary>
        public static IPropertyInfo TitleProperty() => P(nameof(SubscriptionTierCardViewModel.Title), m => m.Title, (m, v) => m.Title = v);
        public static IPropertyInfo ActiveSubscriberCountProperty() => P(nameof(SubscriptionTierCardViewModel.ActiveSubscriberCount), m => m.ActiveSubscriberCount);
        public static IPropertyInfo BenefitContentProperty() => P(nameof(SubscriptionTierCardViewModel.BenefitContent), m => m.BenefitContent, (m, v) => m.BenefitContent = v);
        public static IPropertyInfo WelcomeMsgProperty() => P(nameof(SubscriptionTierCardViewModel.WelcomeMsg), m => m.WelcomeMsg, (m, v) => m.WelcomeMsg = v);
        public static IPropertyInfo IsSeasonProperty() => P(nameof(SubscriptionTierCardViewModel.IsSeason), m => m.IsSeason);
        public static IPropertyInfo CanEditSeasonModeProperty() => P(nameof(SubscriptionTierCardViewModel.CanEditSeasonMode), m => m.CanEditSeasonMode);
        public static IPropertyInfo SeasonPlanBackgroundProperty() => P(nameof(SubscriptionTierCardViewModel.SeasonPlanBackground), m => m.SeasonPlanBackground);
        public static IPropertyInfo SeasonPlanBorderBrushProperty() => P(nameof(SubscriptionTierCardViewModel.SeasonPlanBorderBrush), m => m.SeasonPlanBorderBrush);
        public static IPropertyInfo IsMonthlyPriceValidProperty() => P(nameof(SubscriptionTierCardViewModel.IsMonthlyPriceValid), m => m.IsMonthlyPriceValid);
        public static IPropertyInfo CanEditMonthlyPriceProperty() => P(nameof(SubscriptionTierCardViewModel.CanEditMonthlyPrice), m => m.CanEditMonthlyPrice);
        public static IPropertyInfo MonthlyPriceTextProperty() => P(nameof(SubscriptionTierCardViewModel.MonthlyPriceText), m => m.MonthlyPriceText, (m, v) => m.MonthlyPriceText = v);
        public static IPropertyInfo HasSubscribersProperty() => P(nameof(SubscriptionTierCardViewModel.HasSubscribers), m => m.HasSubscribers);
        public static IPropertyInfo IsSeasonTotalPriceValidProperty() => P(nameof(SubscriptionTierCardViewModel.IsSeasonTotalPriceValid), m => m.IsSeasonTotalPriceValid);
        public static IPropertyInfo CanEditSeasonPricesProperty() => P(nameof(SubscriptionTierCardViewModel.CanEditSeasonPrices), m => m.CanEditSeasonPrices);
        public static IPropertyInfo SeasonTotalPriceTextProperty() => P(nameof(SubscriptionTierCardViewModel.SeasonTotalPriceText), m => m.SeasonTotalPriceText, (m, v) => m.SeasonTotalPriceText = v);
        public static IPropertyInfo IsSeasonMinPriceValidProperty() => P(nameof(SubscriptionTierCardViewModel.IsSeasonMinPriceValid), m => m.IsSeasonMinPriceValid);
        public static IPropertyInfo SeasonMinPriceTextProperty() => P(nameof(SubscriptionTierCardViewModel.SeasonMinPriceText), m => m.SeasonMinPriceText, (m, v) => m.SeasonMinPriceText = v);
    }

    /// <summary>
    /// Attach a binding to a fixed property in a single call.
    /// </summary>
    public static class XamlDynamicSetters
    {
        /// <summary>
        /// Binds the given binding to the control's Content property.
        /// </summary>
        public static void BindContent(ContentControl target, BindingBase value) => target.Bind(ContentControl.ContentProperty, value);
        /// <summary>
        /// The target can be any AvaloniaObject; the binding goes to AppToolTip.TipProperty on it.
        /// </summary>
        public static void BindTip(AvaloniaObject target, BindingBase value) => target.Bind(AppToolTip.TipProperty, value);
    }
}
