// Stand-in for the Ursa.Controls library, which no package registry serves. It holds only the
// controls and members the app uses; every template and theme is built in code (see UrsaTheme).
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Metadata;
using Avalonia.Styling;
using Ursa.Common;

[assembly: XmlnsDefinition("https://irihi.tech/ursa", "Ursa.Controls")]

namespace Ursa.Common
{
    public enum CornerPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}

namespace Ursa.Controls
{
    /// <summary>Content with a small header bubble in one corner; the bubble hides for null, 0 or "".</summary>
    public class Badge : HeaderedContentControl
    {
        public static readonly StyledProperty<double> BadgeFontSizeProperty =
            AvaloniaProperty.Register<Badge, double>(nameof(BadgeFontSize), 10);

        public static readonly StyledProperty<CornerPosition> CornerPositionProperty =
            AvaloniaProperty.Register<Badge, CornerPosition>(nameof(CornerPosition), CornerPosition.TopRight);

        public double BadgeFontSize { get => GetValue(BadgeFontSizeProperty); set => SetValue(BadgeFontSizeProperty, value); }
        public CornerPosition CornerPosition { get => GetValue(CornerPositionProperty); set => SetValue(CornerPositionProperty, value); }

        internal static bool HasHeader(object? header) => header switch
        {
            null => false,
            int count => count != 0,
            string text => text.Length > 0,
            _ => true,
        };
    }

    /// <summary>A rounded placeholder drawn while IsLoading; it pulses while IsActive.</summary>
    public class Skeleton : Border
    {
        public static readonly StyledProperty<bool> IsActiveProperty = AvaloniaProperty.Register<Skeleton, bool>(nameof(IsActive));
        public static readonly StyledProperty<bool> IsLoadingProperty = AvaloniaProperty.Register<Skeleton, bool>(nameof(IsLoading));

        private CancellationTokenSource? _pulse;

        public bool IsActive { get => GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public bool IsLoading { get => GetValue(IsLoadingProperty); set => SetValue(IsLoadingProperty, value); }

        protected override Type StyleKeyOverride => typeof(Border);

        public Skeleton()
        {
            Background = new Avalonia.Media.SolidColorBrush(Avalonia.Media.Color.FromArgb(0x40, 0x9A, 0x9A, 0xA0));
            MinHeight = 8;
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == IsActiveProperty || change.Property == IsLoadingProperty)
                UpdatePulse();
        }

        protected override void OnAttachedToVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnAttachedToVisualTree(e);
            UpdatePulse();
        }

        protected override void OnDetachedFromVisualTree(VisualTreeAttachmentEventArgs e)
        {
            base.OnDetachedFromVisualTree(e);
            _pulse?.Cancel();
        }

        private void UpdatePulse()
        {
            _pulse?.Cancel();
            _pulse = null;
            Opacity = IsLoading ? 1 : 0;
            if (!IsLoading || !IsActive || VisualRoot is null)
                return;
            _pulse = new CancellationTokenSource();
            var animation = new Animation
            {
                Duration = TimeSpan.FromSeconds(0.9),
                IterationCount = IterationCount.Infinite,
                PlaybackDirection = PlaybackDirection.Alternate,
                Children =
                {
                    new KeyFrame { Cue = new Cue(0), Setters = { new Setter(OpacityProperty, 1d) } },
                    new KeyFrame { Cue = new Cue(1), Setters = { new Setter(OpacityProperty, 0.4d) } },
                },
            };
            _ = animation.RunAsync(this, _pulse.Token);
        }
    }

    public enum TimelineItemType
    {
        Default,
        Ongoing,
        Success,
        Warning,
        Error,
    }

    /// <summary>A vertical list of steps: ItemTemplate draws each header, DescriptionTemplate its body.</summary>
    public class Timeline : ItemsControl
    {
        public static readonly StyledProperty<IDataTemplate?> DescriptionTemplateProperty =
            AvaloniaProperty.Register<Timeline, IDataTemplate?>(nameof(DescriptionTemplate));

        public IDataTemplate? DescriptionTemplate { get => GetValue(DescriptionTemplateProperty); set => SetValue(DescriptionTemplateProperty, value); }

        protected override Control CreateContainerForItemOverride(object? item, int index, object? recycleKey) => new TimelineItem();

        protected override bool NeedsContainerOverride(object? item, int index, out object? recycleKey) =>
            NeedsContainer<TimelineItem>(item, out recycleKey);

        protected override void PrepareContainerForItemOverride(Control container, object? item, int index)
        {
            base.PrepareContainerForItemOverride(container, item, index);
            if (container is TimelineItem timelineItem)
            {
                timelineItem.Header = item;
                timelineItem.HeaderTemplate = ItemTemplate;
                timelineItem.Content = item;
                timelineItem.ContentTemplate = DescriptionTemplate;
            }
        }
    }

    public class TimelineItem : HeaderedContentControl
    {
        public static readonly StyledProperty<TimelineItemType> TypeProperty =
            AvaloniaProperty.Register<TimelineItem, TimelineItemType>(nameof(Type));

        public TimelineItemType Type { get => GetValue(TypeProperty); set => SetValue(TypeProperty, value); }
    }
}
