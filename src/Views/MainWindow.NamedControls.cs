using Avalonia.Controls;
using Avalonia.Threading;
using CalveTro.Creator;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class MainWindow : Window
{
    // The window is built in code (BuildLayout), which registers these names in its scope.
    private void InitializeComponent() => BuildLayout();
    private Button DownloadHistoryButton => this.FindControl<Button>("DownloadHistoryButton")!;
    private Avalonia.Controls.Shapes.Rectangle GlowBackground => this.FindControl<Avalonia.Controls.Shapes.Rectangle>("GlowBackground")!;
}
