using CommunityToolkit.Mvvm.ComponentModel;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// 为主窗口页面提供通用的 MVVM 基类。
/// </summary>
public abstract class ViewModelBase : ObservableObject;
