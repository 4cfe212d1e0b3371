using Avalonia.Controls;
using Avalonia.Threading;
using CalveTro.Creator;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class MainWindow : Window
{
}
