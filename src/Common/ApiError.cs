using System.Collections.Generic;

namespace CyneRex.PublicApi.Contracts.Common;

/// <summary>
/// Тело ошибки API.
/// </summary>
public class ApiError
{
    /// <summary>machine-readable код ошибки.</summary>
    public string Error { get; set; } = "internal_error";

    /// <summary>
    /// Used as the exception message by HttpApiException.
    /// </summary>
    public string Message { get; set; }

    /// <summary>forbidden: требуемый уровень доступа операции.</summary>
    public AuthRequirement Required { get; set; }

    /// <summary>forbidden: фактический уровень доступа ключа.</summary>
    public AuthRequirement Current { get; set; }

    /// <summary>forbidden по scope.</summary>
    public IList<string> MissingScopes { get; set; }

    /// <summary>forbidden: опасные категории кода.</summary>
    public IList<string> DangerousCategories { get; set; }

    /// <summary>Неизвестные категории кода.</summary>
    public IList<string> UnknownCategories { get; set; }

    /// <summary>validation_error: ошибки типизированного запроса.</summary>
    public IList<ValidationErrorDto> ValidationErrors { get; set; }

    /// <summary>layout_conflict: конфликты группы.</summary>
    public IList<LayoutConflictDto> LayoutConflicts { get; set; }
}

public class AuthRequirement
{
    /// <summary>
    /// Carries the RiskTier integer value.
    /// </summary>
    public int Tier { get; set; }   // 0..3
    public IList<string> Scopes { get; set; } = new List<string>();
}
