/*
 * Checks that the extension mappings between local models and cloud DTOs lose nothing on a round
 * trip. Fill puts a distinct value in each simple property, the model goes to its DTO and back,
 * and AssertSameFields compares the result with the original as JSON. A few direct asserts cover
 * fields whose names or types differ between the two sides, and the last test covers the
 * CountryHelper edge cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using EARfit.BusinessServices.Extensions;
using EARfit5.Models;
using Newtonsoft.Json;
using Xunit;

namespace EARfit.BusinessServices.Tests
{
  public class MappingTests
  {
    /// <summary>
    /// Gives every writable string, number, bool, Guid and date property its own value.
    /// </summary>
    private static T Fill<T>(T target)
    {
      // Reflection runs over the static type T, so the object must be passed typed as the model
      // itself. Enums, lists and nested objects match no case below and keep their defaults, which
      // is why the tests set those by hand.
      var i = 0;

      foreach (var property in typeof(T).GetProperties().Where(x => x.CanWrite))
      {
        // Counted for every writable property, skipped ones too, so no two filled properties share
        // a value. A double that is the third writable property gets 3.25, and the quarter would
        // show if a mapping rounded.
        i++;
        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
        object value = type == typeof(string) ? $"{property.Name}-{i}"
          : type == typeof(double) ? i + 0.25
          : type == typeof(int) ? i
          : type == typeof(long) ? (long)i
          : type == typeof(bool) ? i % 2 == 0
          : type == typeof(Guid) ? Guid.NewGuid()
          : type == typeof(DateTime) ? new DateTime(2026, 1, 1).AddDays(i)
          : null;

        if (value != null)
          property.SetValue(target, value);
      }

      return target;
    }

    /// <summary>
    /// Comparing the serialized forms lets two distinct instances pass only if every serialized
    /// property, nested objects and lists included, has the same value.
    /// </summary>
    private static void AssertSameFields(object expected, object actual)
    {
      Assert.Equal(JsonConvert.SerializeObject(expected), JsonConvert.SerializeObject(actual));
    }

    [Fact]
    public void FitTestWithFilteredResultsAndOctaveBandsKeepsEveryFieldAndEachFlagItsName()
    {
      var fitTest = Fill(new FitTest());
      fitTest.FilteredResults = Fill(new FilteredResults());
      fitTest.OB_Data = Fill(new OB_Data());
      // Fill would give these two bools values by their position; opposite values here make a
      // mapping that swapped the two flags fail.
      fitTest.ShouldBeUsedInAdequacyCalculation = true;
      fitTest.IsAssigned = false;

      var dto = fitTest.ToFitTestDto();

      Assert.True(dto.ShouldBeUsedInAdequacyCalculation);
      Assert.False(dto.IsAssigned);
      // The octave band field has a different name on the DTO, so it is checked directly as well
      // as through the round trip.
      Assert.Equal(fitTest.OB_Data.R_H3_8000, dto.ObData.Rh38000);
      AssertSameFields(fitTest, dto.ToFitTest());
    }

    [Fact]
    public void MicrophoneWithMeasurementsAndBaselinesKeepsEveryField()
    {
      var microphone = Fill(new Microphone());
      var verified = Fill(new MicrophoneMeasurement());
      // Fill leaves enums alone, so the second measurement keeps its default status, which the
      // test expects to map to None.
      verified.VerificationStatus = MicrophoneVerificationStatus.Failed;
      microphone.Measurements = new List<MicrophoneMeasurement>() { verified, Fill(new MicrophoneMeasurement()) };
      microphone.Baselines = new List<MicrophoneBaseline>() { Fill(new MicrophoneBaseline()) };

      var dto = microphone.ToMicrophoneDto();

      Assert.Equal(new[] { MicrophoneVerificationStatusDto.Failed, MicrophoneVerificationStatusDto.None },
        dto.Measurements.Select(x => x.VerificationStatus));
      AssertSameFields(microphone, dto.ToMicrophone());
    }

    [Fact]
    public void CompanyWithCountryCodeKeepsEveryField()
    {
      var company = Fill(new Company());
      // Fill would put an index here that need not be a known country; this code is expected to
      // map to DE and back.
      company.CountryID = 276;

      var dto = company.ToCompanyDto();

      Assert.Equal("DE", dto.CountryCode);
      AssertSameFields(company, dto.ToCompany());
    }

    [Fact]
    public void UnknownCountryCodesGiveZeroOrNull()
    {
      // Unknown or null input gives 0 or null instead of an exception.
      Assert.Equal(0, CountryHelper.GetNumericCode("XX"));
      Assert.Equal(0, CountryHelper.GetNumericCode(null));
      Assert.Null(CountryHelper.GetStringCode(999));
    }
  }
}
