/*
 * A plain bag of measured values that FitTest carries in its FilteredResults property. Number
 * properties are 0 and strings null until set, so an unfilled instance cannot be told apart from
 * real zeros. FilteredResultsDto carries the same values under PascalCase names, for example
 * F_PAR_B as FParB and L_RMS_SPLX_A as LRmsSplxA, while u_fit through u_spectrum_R keep the same
 * names in both.
 */
namespace EARfit5.Models
{
  /// <summary>
  /// The filtered results of a fit test: binaural (B), left (L) and right (R) values.
  /// </summary>
  public class FilteredResults
  {
    public double F_PAR_B { get; set; }

    public double F_PAR_L { get; set; }

    public double F_PAR_R { get; set; }

    public double L_RMS_SPLX_A { get; set; }

    public double L_RMS_SPLX_C { get; set; }

    public double L_RMS_SPLX_Z { get; set; }

    public double L_RMS_SPLY_A { get; set; }

    public double L_RMS_SPLY_C { get; set; }

    public double L_RMS_SPLY_Z { get; set; }

    /// <summary>
    /// Held as text rather than a number, like SPLValidationResults and the u_spectrum strings.
    /// </summary>
    public string CoherenceValidationResults { get; set; }

    public double MinimumSPLToForceError { get; set; }

    public double MinimumSPLToForceRetryFitTest { get; set; }

    /// <summary>
    /// The three outcomes are integers, one each for binaural, left and right, unlike the double
    /// values around them.
    /// </summary>
    public int OUTCOME_B { get; set; }

    public int OUTCOME_L { get; set; }

    public int OUTCOME_R { get; set; }

    public double R_RMS_SPLX_A { get; set; }

    public double R_RMS_SPLX_C { get; set; }

    public double R_RMS_SPLX_Z { get; set; }

    public double R_RMS_SPLY_A { get; set; }

    public double R_RMS_SPLY_C { get; set; }

    public double R_RMS_SPLY_Z { get; set; }

    public double SEAL_L { get; set; }

    public double SEAL_R { get; set; }

    public string SPLValidationResults { get; set; }

    public double U_F_PAR_B { get; set; }

    public double U_F_PAR_L { get; set; }

    public double U_F_PAR_LAB_B { get; set; }

    public double U_F_PAR_R { get; set; }

    public double u_fit { get; set; }

    public double u_measurement { get; set; }

    public string u_spectrum_B { get; set; }

    public string u_spectrum_L { get; set; }

    public string u_spectrum_R { get; set; }
  }
}
