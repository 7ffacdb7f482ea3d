namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Checks spelling as the user types.
    /// </summary>
    public class RapidSpellAsYouType
    {
    }

    /// <summary>
    /// Couples a RapidSpellAsYouType with a RapidSpellDialog.
    /// </summary>
    public class RapidSpellAYTDialogCoupler
    {
    }

    /// <summary>
    /// Checks spelling in a dialog.
    /// </summary>
    public class RapidSpellDialog
    {
    }

    /// <summary>
    /// The base of the adorners that mark spelling errors.
    /// </summary>
    public class ErrorAdornerBase
    {
    }

    /// <summary>
    /// Marks spelling errors in a rich text box.
    /// </summary>
    public class RichErrorAdorner
    {
    }

    /// <summary>
    /// Marks spelling errors in a text box.
    /// </summary>
    public class ErrorAdorner
    {
    }

    /// <summary>
    /// Marks the selected error.
    /// </summary>
    public class SelectionAdorner
    {
    }
}
