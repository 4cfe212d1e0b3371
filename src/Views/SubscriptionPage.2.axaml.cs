using Avalonia.Controls;

namespace CalveTro.Creator.Views;

public partial class SubscriptionPage : UserControl
{
}
