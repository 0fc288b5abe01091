/*
 * Immutable pair of a category and an optional action, turned into text joined by a pipe only when
 * an action is present.
 */
namespace CyneRex.PublicApi.Contracts.Authorization;

/// <summary>Ссылка на действие: категория и, при наличии, имя действия.</summary>
public readonly struct ActionRef
{
    public ActionRef(string category, string action)
    {
        Category = category;
        Action = action;
    }

    public string Category { get; }
    public string Action { get; }

    public override string ToString()
    {
        // Example: ("task", "run") gives "task|run", ("task", "") gives "task", and a null
        // category with no action gives an empty string.
        return !string.IsNullOrEmpty(Action) ? Category + "|" + Action : Category ?? string.Empty;
    }
}
