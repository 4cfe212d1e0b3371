namespace CalveTro.Creator.ViewModels;

/// <summary>What the Projects page shows on its right-hand panel; the list comes first.</summary>
public enum RightPanelState
{
    Projects,
    CreateProject,
    EditProject,
    ReleaseForm,
}
