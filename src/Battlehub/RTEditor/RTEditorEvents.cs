/*
 * Delegate signatures for editor callbacks about ExposeToEditor objects, selection and tool
 * changes.
 */
namespace Battlehub.RTEditor
{
    public delegate void ExposeToEditorChangeEvent<T>(ExposeToEditor obj, T oldValue, T newValue);

    public delegate void ExposeToEditorEvent(ExposeToEditor obj);

    public delegate void RuntimeSelectionChanged(UnityEngine.Object[] unselectedObjects);

    public delegate void UnityEditorToolChanged();
}
