using Avalonia.Controls;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
}
