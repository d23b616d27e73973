// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class FilteredResultsDto
  {
    public double FParB { get; set; }

    public double FParL { get; set; }

    public double FParR { get; set; }

    public double LRmsSplxA { get; set; }

    public double LRmsSplxC { get; set; }

    public double LRmsSplxZ { get; set; }

    public double LRmsSplyA { get; set; }

    public double LRmsSplyC { get; set; }

    public double LRmsSplyZ { get; set; }

    public string CoherenceValidationResults { get; set; }

    public double MinimumSplToForceError { get; set; }

    public double MinimumSplToForceRetryFitTest { get; set; }

    public int OutcomeB { get; set; }

    public int OutcomeL { get; set; }

    public int OutcomeR { get; set; }

    public double RRmsSplxA { get; set; }

    public double RRmsSplxC { get; set; }

    public double RRmsSplxZ { get; set; }

    public double RRmsSplyA { get; set; }

    public double RRmsSplyC { get; set; }

    public double RRmsSplyZ { get; set; }

    public double SealL { get; set; }

    public double SealR { get; set; }

    public string SplValidationResults { get; set; }

    public double UfParB { get; set; }

    public double UfParL { get; set; }

    public double UfParLabB { get; set; }

    public double UfParR { get; set; }

    public double u_fit { get; set; }

    public double u_measurement { get; set; }

    public string u_spectrum_B { get; set; }

    public string u_spectrum_L { get; set; }

    public string u_spectrum_R { get; set; }
  }
}
