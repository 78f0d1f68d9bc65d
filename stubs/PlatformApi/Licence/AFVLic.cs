// Stands in for the add-on's licence component (AFVLic), which is not part of the project: it refuses every check.
using Relativity.API;

public static class AFVLic
{
    const string Refusal = "No licence is installed (licence component stand-in).";

    /// <summary>The licence the platform holds for the application; the stand-in has none.</summary>
    public static string GetLicenceResponse() => "";

    /// <summary>Always false: no licence is ever valid.</summary>
    public static bool ValidateLicence(string licenceResponse = null) => false;

    /// <summary>Always false, with the reason in error.</summary>
    public static bool ValidateLicence(IHelper helper, out string error)
    {
        error = Refusal;
        return false;
    }

    public static string Base64Decode(string encoded) =>
        System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded ?? ""));
}
