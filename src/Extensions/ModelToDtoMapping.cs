/*
 * Converts between the local models and the SDK transfer DTOs in both directions, as extension
 * methods with no shared state. Each entity has one method each way: it copies fields one by one,
 * renaming where the two sides differ, and then calls a private audit helper. That helper is
 * AuditableDtoToBaseTypedModel when reading a DTO and BaseTypedModelToAuditableDto when writing
 * one. Nested lists and sub-objects go through private overloaded Get helpers, and C# picks the
 * overload from the argument's type. Sync responses become a SyncResult that holds one status list
 * per entity. UpdateSyncResult then folds further responses or results into an existing SyncResult
 * by adding the counts and appending the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;
using EARfit5.Models;

namespace EARfit.BusinessServices.Extensions
{
  /// <summary>
  /// The two methods for one entity must be kept in step. A field added to one direction but not
  /// the other is silently lost on a round trip, and nothing here checks that the pairs match.
  /// </summary>
  public static class ModelToDtoMapping
  {
    /// <summary>
    /// Copies only Id, Username, CompanyGuid and Token. Unlike the entity mappings below, it calls
    /// no audit helper.
    /// </summary>
    public static User ToUser(this UserDto userDto)
    {
      return new User
      {
        Id = userDto.Id,
        Username = userDto.Username,
        CompanyGuid = userDto.CompanyGuid,
        Token = userDto.Token
      };
    }

    /// <summary>
    /// NetworkCredential.Password hands the password back as a plain string. The empty user name
    /// given to the constructor is only there to build the credential and is never read.
    /// </summary>
    public static LoginDto ToLoginDto(this Login login)
    {
      return new LoginDto
      {
        Username = login.Username,
        Password = new NetworkCredential(string.Empty, login.Password).Password
      };
    }

    /// <summary>
    /// Exposure reaches ExposureLevel through Convert.ToDecimal. That call throws OverflowException
    /// for NaN, infinity or a magnitude beyond decimal's range. For a double it keeps at most 15
    /// significant digits, so 0.1234567890123456789 becomes 0.123456789012346 and comes back that
    /// way after a round trip.
    /// </summary>
    public static EmployeeDto ToEmployeeDto(this Employee model)
    {
      // The initializer leaves the audit fields untouched. The call after it fills them, so the
      // two steps never write the same property.
      var employeeDto = new EmployeeDto
      {
        CompanyGuid = model.CompanyGuid,
        FirstName = model.FirstName,
        LastName = model.LastName,
        ExposureLevel = Convert.ToDecimal(model.Exposure),
        Number = model.Number,
        Section = model.Section,
        Function = model.Function
      };
      // Without this call the DTO would go out with default Id, Etag, timestamp and deletion flag.
      // The receiver would then see an unidentified record.
      employeeDto.BaseTypedModelToAuditableDto(model);
      return employeeDto;
    }

    public static Employee ToEmployee(this EmployeeDto dto)
    {
      // These field names are the mirror image of those in ToEmployeeDto. Exposure takes the
      // double form of ExposureLevel.
      var model = new Employee
      {
        CompanyGuid = dto.CompanyGuid,
        FirstName = dto.FirstName,
        LastName = dto.LastName,
        Exposure = Convert.ToDouble(dto.ExposureLevel),
        Number = dto.Number,
        Section = dto.Section,
        Function = dto.Function
      };
      // Copies Id, ChangeTimestamp, ChangeApplicationId, IsDeleted and Etag from the DTO onto the
      // model's matching audit properties.
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    
    /// <summary>
    /// Country and exposure limit are converted, not just copied. The country code string becomes a
    /// numeric id through CountryHelper, and the decimal ExposureLimit becomes the double
    /// MaxAttenuatedExposure. PostalCode and EmployeeIdLabel are renamed to PostalZIP and
    /// EmployeeIDLabel.
    /// </summary>
    public static Company ToCompany(this CompanyDto dto)
    {
      // CountryID depends entirely on CountryHelper.GetNumericCode. A company keeps its country
      // across a round trip only where GetStringCode maps that number back to the same code.
      var model = new Company
      {
        ParentCompanyId = dto.ParentCompanyId,
        LogoUrl = dto.LogoUrl,
        Name = dto.Name,
        Address = dto.Address,
        City = dto.City,
        CountryID = CountryHelper.GetNumericCode(dto.CountryCode),
        StateProvince = dto.StateProvince,
        PostalZIP = dto.PostalCode,
        EmployeeFunctionLabel = dto.EmployeeFunctionLabel,
        EmployeeIDLabel = dto.EmployeeIdLabel,
        EmployeeSectionLabel = dto.EmployeeSectionLabel,
        MaxAttenuatedExposure = Convert.ToDouble(dto.ExposureLimit)       
      };
      dto.AuditableDtoToBaseTypedModel(model);      
      return model;
    }

    /// <summary>
    /// Mirror of ToCompany. CountryHelper.GetStringCode turns the numeric id back into a code, and
    /// MaxAttenuatedExposure passes through Convert.ToDecimal. That conversion throws
    /// OverflowException for NaN, infinity or out-of-range values.
    /// </summary>
    public static CompanyDto ToCompanyDto(this Company model)
    {
      // ExposureLimit keeps at most 15 significant digits of the stored double, as described for
      // ToEmployeeDto.
      var companyDto = new CompanyDto
      {
        ParentCompanyId = model.ParentCompanyId,
        LogoUrl = model.LogoUrl,
        Name = model.Name,
        Address = model.Address,
        City = model.City,
        CountryCode = CountryHelper.GetStringCode(model.CountryID),
        StateProvince = model.StateProvince,
        PostalCode = model.PostalZIP,
        EmployeeFunctionLabel = model.EmployeeFunctionLabel,
        EmployeeIdLabel = model.EmployeeIDLabel,
        EmployeeSectionLabel = model.EmployeeSectionLabel,
        ExposureLimit = Convert.ToDecimal(model.MaxAttenuatedExposure)        
      };
      companyDto.BaseTypedModelToAuditableDto(model);      
      return companyDto;
    }

    /// <summary>
    /// Unlike Company, the country and industry pass through as plain ids with no CountryHelper
    /// lookup. CompanyName to Company and PhoneNumber to Telephone are the renames that must stay
    /// aligned with ToOperatorDto.
    /// </summary>
    public static Operator ToOperator(this OperatorDto dto)
    {
      var model = new Operator
      {
        CompanyGuid = dto.CompanyGuid,
        LastName = dto.LastName,
        FirstName = dto.FirstName,
        CountryID = dto.CountryId,
        Company = dto.CompanyName,
        IndustryID = dto.IndustryId,
        Address = dto.Address,
        City = dto.City,
        StateProvince = dto.StateProvince,
        PostalZIP = dto.PostalCode,
        Email = dto.Email,
        Telephone = dto.PhoneNumber,
        CloudLogin = dto.CloudLogin
      };
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    /// <summary>
    /// Reverse of ToOperator. The only differences are the Id/ID suffixes and the CompanyName,
    /// PostalCode and PhoneNumber renames.
    /// </summary>
    public static OperatorDto ToOperatorDto(this Operator model)
    {
      var operatorDto = new OperatorDto
      {
        CompanyGuid = model.CompanyGuid,
        LastName = model.LastName,
        FirstName = model.FirstName,
        CountryId = model.CountryID,
        CompanyName = model.Company,
        IndustryId = model.IndustryID,
        Address = model.Address,
        City = model.City,
        StateProvince = model.StateProvince,
        PostalCode = model.PostalZIP,
        Email = model.Email,
        PhoneNumber = model.Telephone,
        CloudLogin = model.CloudLogin
      };
      operatorDto.BaseTypedModelToAuditableDto(model);
      return operatorDto;
    }

    /// <summary>
    /// Both lists pass through the DTO-typed overloads. A null Measurements list gives a null model
    /// list. A null Baselines list makes Select throw ArgumentNullException, because
    /// GetMicrophoneBaselines has no null check.
    /// </summary>
    public static Microphone ToMicrophone(this MicrophoneDto dto)
    {
      // The helpers build new lists, so the model shares no list instance with the DTO.
      var model = new Microphone
      {
        MicrophoneSN = dto.MicrophoneSn,
        Measurements = GetMicrophoneMeasurements(dto.Measurements),
        Baselines = GetMicrophoneBaselines(dto.Baselines)
      };
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    /// <summary>
    /// Both overloads used here, the model-typed ones, call Select without a null check. The
    /// model's Measurements and Baselines must therefore be non-null, or ArgumentNullException is
    /// thrown.
    /// </summary>
    public static MicrophoneDto ToMicrophoneDto(this Microphone model)
    {
      var microphoneDto = new MicrophoneDto
      {
        MicrophoneSn = model.MicrophoneSN,
        Measurements = GetMicrophoneMeasurements(model.Measurements),
        Baselines = GetMicrophoneBaselines(model.Baselines)
      };
      microphoneDto.BaseTypedModelToAuditableDto(model);
      return microphoneDto;
    }

    /// <summary>
    /// The history list is rebuilt item by item, with the firmware fields renamed from Pascal case
    /// to the upper-case model names. A null SpeakerHistoryList throws ArgumentNullException from
    /// Select.
    /// </summary>
    public static Speaker ToSpeaker(this SpeakerDto dto)
    {
      var model = new Speaker
      {
        SpeakerSN = dto.SpeakerSn,
        SpeakerHistoryList = GetSpeakerHistoryList(dto.SpeakerHistoryList)
      };
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    /// <summary>
    /// Outbound mirror of ToSpeaker. The model's SpeakerHistoryList must be non-null for the same
    /// reason.
    /// </summary>
    public static SpeakerDto ToSpeakerDto(this Speaker model)
    {
      var speakerDto = new SpeakerDto
      {
        SpeakerSn = model.SpeakerSN,
        SpeakerHistoryList = GetSpeakerHistoryList(model.SpeakerHistoryList)
      };
      speakerDto.BaseTypedModelToAuditableDto(model);
      return speakerDto;
    }
    

    /// <summary>
    /// Copies the visit, the device ids, the PCB data and both microphone snapshots as plain
    /// values. The serial numbers, sensitivities and calibration dates come straight from the DTO,
    /// with no Microphone mapping involved.
    /// </summary>
    public static Session ToSession(this SessionDto dto)
    {
      // Apart from the ID/Id and PCB/Pcb suffix renames, every property has the same name on both
      // sides.
      var model = new Session
      {
        CompanyGuid = dto.CompanyGuid,
        VisitDate = dto.VisitDate,

        EmployeeID = dto.EmployeeId,
        OperatorID = dto.OperatorId,
        SpeakerID = dto.SpeakerId,

        PCBInspectionDate = dto.PcbInspectionDate,
        PCBSerialNumber = dto.PcbSerialNumber,

        LeftMicrophoneID = dto.LeftMicrophoneId,
        LeftMicrophoneSerialNumber = dto.LeftMicrophoneSerialNumber,
        LeftMicrophoneReferenceSensitivity = dto.LeftMicrophoneReferenceSensitivity,
        LeftMicrophoneMeasurementSensitivity = dto.LeftMicrophoneMeasurementSensitivity,
        LeftMicrophoneCalibrationDate = dto.LeftMicrophoneCalibrationDate,

        RightMicrophoneID = dto.RightMicrophoneId,
        RightMicrophoneSerialNumber = dto.RightMicrophoneSerialNumber,
        RightMicrophoneReferenceSensitivity = dto.RightMicrophoneReferenceSensitivity,
        RightMicrophoneMeasurementSensitivity = dto.RightMicrophoneMeasurementSensitivity,
        RightMicrophoneCalibrationDate = dto.RightMicrophoneCalibrationDate,

        Duration = dto.Duration,
        SoftwareVersion = dto.SoftwareVersion
      };
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    /// <summary>
    /// Exact reverse of ToSession. A property added to the session must be added to both
    /// initializers to survive a round trip.
    /// </summary>
    public static SessionDto ToSessionDto(this Session model)
    {
      var sessionDto = new SessionDto
      {
        CompanyGuid = model.CompanyGuid,
        VisitDate = model.VisitDate,

        EmployeeId = model.EmployeeID,
        OperatorId = model.OperatorID,
        SpeakerId = model.SpeakerID,

        PcbInspectionDate = model.PCBInspectionDate,
        PcbSerialNumber = model.PCBSerialNumber,

        LeftMicrophoneId = model.LeftMicrophoneID,
        LeftMicrophoneSerialNumber = model.LeftMicrophoneSerialNumber,
        LeftMicrophoneReferenceSensitivity = model.LeftMicrophoneReferenceSensitivity,
        LeftMicrophoneMeasurementSensitivity = model.LeftMicrophoneMeasurementSensitivity,
        LeftMicrophoneCalibrationDate = model.LeftMicrophoneCalibrationDate,

        RightMicrophoneId = model.RightMicrophoneID,
        RightMicrophoneSerialNumber = model.RightMicrophoneSerialNumber,
        RightMicrophoneReferenceSensitivity = model.RightMicrophoneReferenceSensitivity,
        RightMicrophoneMeasurementSensitivity = model.RightMicrophoneMeasurementSensitivity,
        RightMicrophoneCalibrationDate = model.RightMicrophoneCalibrationDate,

        Duration = model.Duration,
        SoftwareVersion = model.SoftwareVersion
      };
      sessionDto.BaseTypedModelToAuditableDto(model);
      return sessionDto;
    }

    /// <summary>
    /// Maps a transfer fit test to the local model. Each flag is mapped to its own name, as in
    /// ToFitTestDto. FilteredResults and OB_Data stay null when the DTO sends null.
    /// </summary>
    public static FitTest ToFitTest(this FitTestDto dto)
    {
      // Ids, SKUs, filters and flags copy one to one. The renames are ID/Id, SKU/Sku, PPE/Ppe and
      // OB_Data/ObData. The two nested objects go through the inbound overloads of
      // GetFilteredResults and GetObData, which C# selects from their DTO argument types.
      var model = new FitTest
      {
        CompanyGuid = dto.CompanyGuid,

        EmployeeId = dto.EmployeeId,
        ResultStatus = dto.ResultStatus,
        
        VisitDate = dto.VisitDate,
        SessionID = dto.SessionId,
        Exposure = dto.Exposure,
        MaxAttenuatedExposure = dto.MaxAttenuatedExposure,
        MinAttenuatedExposure = dto.MinAttenuatedExposure,
        ShouldBeUsedInAdequacyCalculation = dto.ShouldBeUsedInAdequacyCalculation,

        LeftProductID = dto.LeftProductId,
        RightProductID = dto.RightProductId,

        LeftProductSKU = dto.LeftProductSku,
        RightProductSKU = dto.RightProductSku,
        SizeLeftID = dto.SizeLeftId,
        SizeRightID = dto.SizeRightId,

        RecommendedFilterLeftID = dto.RecommendedFilterLeftId,
        RecommendedFilterRightID = dto.RecommendedFilterRightId,

        SelectedFilterLeftID = dto.SelectedFilterLeftId,
        SelectedFilterRightID = dto.SelectedFilterRightId,

        VisitNotes = dto.VisitNotes,
        VolumeSpeaker = dto.VolumeSpeaker,
        WearingOtherPPE = dto.WearingOtherPpe,
        IsAssigned = dto.IsAssigned,
        IsBaseline = dto.IsBaseline,

        FilteredResults = GetFilteredResults(dto.FilteredResults),
        OB_Data = GetObData(dto.ObData),

        Ansi_S12_71 = dto.Ansi_S12_71
      };
      // Audit fields are copied last, onto a model whose initializer never sets them.
      dto.AuditableDtoToBaseTypedModel(model);
      return model;
    }

    /// <summary>
    /// ShouldBeUsedInAdequacyCalculation and IsAssigned are each mapped to the DTO flag of the same
    /// name, as in ToFitTest.
    /// </summary>
    public static FitTestDto ToFitTestDto(this FitTest model)
    {
      // The nested objects use the outbound overloads, which return null for a null part. A fit
      // test without filtered results or OB data therefore goes out with those DTO properties
      // null, not filled with defaults.
      var fitTestDto = new FitTestDto
      {
        CompanyGuid = model.CompanyGuid,

        EmployeeId = model.EmployeeId,
        ResultStatus = model.ResultStatus,

        VisitDate = model.VisitDate,
        SessionId = model.SessionID,
        Exposure = model.Exposure,
        MaxAttenuatedExposure = model.MaxAttenuatedExposure,
        MinAttenuatedExposure = model.MinAttenuatedExposure,
        ShouldBeUsedInAdequacyCalculation = model.ShouldBeUsedInAdequacyCalculation,

        LeftProductId = model.LeftProductID,
        RightProductId = model.RightProductID,

        LeftProductSku = model.LeftProductSKU,
        RightProductSku = model.RightProductSKU,
        SizeLeftId = model.SizeLeftID,
        SizeRightId = model.SizeRightID,

        RecommendedFilterLeftId = model.RecommendedFilterLeftID,
        RecommendedFilterRightId = model.RecommendedFilterRightID,

        SelectedFilterLeftId = model.SelectedFilterLeftID,
        SelectedFilterRightId = model.SelectedFilterRightID,

        VisitNotes = model.VisitNotes,
        VolumeSpeaker = model.VolumeSpeaker,
        WearingOtherPpe = model.WearingOtherPPE,
        IsAssigned = model.IsAssigned,
        IsBaseline = model.IsBaseline,

        FilteredResults = GetFilteredResults(model.FilteredResults),
        ObData = GetObData(model.OB_Data),

        Ansi_S12_71 = model.Ansi_S12_71        
      };
      fitTestDto.BaseTypedModelToAuditableDto(model);
      return fitTestDto;
    }

    /// <summary>
    /// Copies the four counts and builds one result list for each of the seven entity response
    /// lists, in a fixed order. Each response list on dto must be non-null, because Select throws
    /// ArgumentNullException on null. ToList runs every conversion right away, so a failing field
    /// conversion throws here rather than when the lists are read later.
    /// </summary>
    public static SyncResult ToSyncResult(this SyncResponseDto dto)
    {
      return new SyncResult
      {
        ConflictedCount = dto.ConflictedCount,
        ErrorsCount = dto.ErrorsCount,
        ExternalCount = dto.ExternalCount,
        SucceededCount = dto.SucceededCount,

        CompanyResults = dto.CompanyResponseDtos.Select(x =>
        {
          // Model stays null when ContractDto is null. The item is still added to the list and
          // still receives its Id, Etag, Status and Error.
          var itemRes = new SyncMultiStatusResult<Company, Guid>
          {
            Model = x.ContractDto?.ToCompany()
          };
          // These four values come from the response wrapper, not from ContractDto, so they are
          // set even when Model is null.
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList(),
        OperatorResults = dto.OperatorResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<Operator, Guid>
          {
            Model = x.ContractDto?.ToOperator()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList(),
        EmployeeResults = dto.EmployeeResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<Employee, Guid>
          {
            Model = x.ContractDto?.ToEmployee()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);          
          return itemRes;
        }).ToList(),
        MicrophoneResults = dto.MicrophoneResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<Microphone, Guid>
          {
            Model = x.ContractDto?.ToMicrophone()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList(),
        SpeakerResults = dto.SpeakerResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<Speaker, Guid>
          {
            Model = x.ContractDto?.ToSpeaker()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList(),
        SessionResults = dto.SessionResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<Session, Guid>
          {
            Model = x.ContractDto?.ToSession()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList(),
        FitTestResults = dto.FittestResponseDtos.Select(x =>
        {
          var itemRes = new SyncMultiStatusResult<FitTest, Guid>
          {
            Model = x.ContractDto?.ToFitTest()
          };
          itemRes.SetSyncMultiStatusResultBaseProperties(x);
          return itemRes;
        }).ToList()

      };
    }

    
    /// <summary>
    /// Merges a further response into an accumulated result. Counts are summed and items are
    /// appended in the same entity order as ToSyncResult. The result lists on syncResult must
    /// already be non-null, or AddRange throws.
    /// </summary>
    public static void UpdateSyncResult(this SyncResult syncResult, SyncResponseDto dto)
    {
      // Counts are added. A result holding SucceededCount 3 that absorbs a response reporting 2
      // ends at 5.
      syncResult.ConflictedCount += dto.ConflictedCount;
      syncResult.ErrorsCount += dto.ErrorsCount;
      syncResult.ExternalCount += dto.ExternalCount;
      syncResult.SucceededCount += dto.SucceededCount;


      // The counts are already updated before any list is built. If a conversion throws here or in
      // a later block, syncResult is left with new counts and only the lists handled before the
      // failure extended.
      var listCompanyResults = dto.CompanyResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Company, Guid>
        {
          Model = x.ContractDto?.ToCompany()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      // New items go after the existing ones, so a list reads in the order its responses were
      // merged.
      syncResult.CompanyResults.AddRange(listCompanyResults);

      var listOperatorResults = dto.OperatorResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Operator, Guid>
        {
          Model = x.ContractDto?.ToOperator()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.OperatorResults.AddRange(listOperatorResults);

      var listEmployeeResults = dto.EmployeeResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Employee, Guid>
        {
          Model = x.ContractDto?.ToEmployee()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.EmployeeResults.AddRange(listEmployeeResults);

      var listMicrophoneResults = dto.MicrophoneResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Microphone, Guid>
        {
          Model = x.ContractDto?.ToMicrophone()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.MicrophoneResults.AddRange(listMicrophoneResults);

      var listSpeakerResults = dto.SpeakerResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Speaker, Guid>
        {
          Model = x.ContractDto?.ToSpeaker()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.SpeakerResults.AddRange(listSpeakerResults);

      var listSessionResults = dto.SessionResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<Session, Guid>
        {
          Model = x.ContractDto?.ToSession()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.SessionResults.AddRange(listSessionResults);

      var listFitTestResults = dto.FittestResponseDtos.Select(x =>
      {
        var itemRes = new SyncMultiStatusResult<FitTest, Guid>
        {
          Model = x.ContractDto?.ToFitTest()
        };
        itemRes.SetSyncMultiStatusResultBaseProperties(x);
        return itemRes;
      }).ToList();
      syncResult.FitTestResults.AddRange(listFitTestResults);
            
    }

    /// <summary>
    /// Merges a complete result rather than a raw response. The items are already converted, so
    /// nothing here calls a To method.
    /// </summary>
    public static void UpdateSyncResult(this SyncResult syncResult, SyncResult otherResult)
    {
      // The counts are added field by field. Each list on both results must be non-null, because
      // AddRange throws ArgumentNullException on a null collection.
      syncResult.ConflictedCount += otherResult.ConflictedCount;
      syncResult.ErrorsCount += otherResult.ErrorsCount;
      syncResult.ExternalCount += otherResult.ExternalCount;
      syncResult.SucceededCount += otherResult.SucceededCount;
      // Appends in the same entity order as the response overload. The items of otherResult end up
      // after those already in syncResult.
      syncResult.CompanyResults.AddRange(otherResult.CompanyResults);
      syncResult.OperatorResults.AddRange(otherResult.OperatorResults);
      syncResult.EmployeeResults.AddRange(otherResult.EmployeeResults);
      syncResult.MicrophoneResults.AddRange(otherResult.MicrophoneResults);
      syncResult.SpeakerResults.AddRange(otherResult.SpeakerResults);
      syncResult.SessionResults.AddRange(otherResult.SessionResults);
      syncResult.FitTestResults.AddRange(otherResult.FitTestResults);            
    }

    /// <summary>
    /// Both audit helpers are called on the DTO, so the method name alone tells the direction. This
    /// one writes into model, the other writes into dto. Calling the wrong one at a call site
    /// silently copies the wrong way. The shared TId constraint makes the compiler reject a DTO and
    /// model with different id types.
    /// </summary>
    private static void AuditableDtoToBaseTypedModel<TId>(this AuditableDto<TId> dto, BaseTypedModel<TId> model) where TId : struct
    {
      model.Id = dto.Id;
      // ChangeTimestamp, ChangeApplicationId and IsDeleted become DateLastUpdated, ApplicationId
      // and Deleted. The reverse helper must keep the same pairs.
      model.DateLastUpdated = dto.ChangeTimestamp;
      model.ApplicationId = dto.ChangeApplicationId;
      model.Deleted = dto.IsDeleted;
      // Etag is copied unchanged. Dropping it would leave the model without the value the DTO
      // carried for it.
      model.Etag = dto.Etag;
    }

    /// <summary>
    /// Here the extension target dto is the destination and model is the source. It copies the same
    /// five pairs as AuditableDtoToBaseTypedModel in reverse.
    /// </summary>
    private static void BaseTypedModelToAuditableDto<TId>(this AuditableDto<TId> dto, BaseTypedModel<TId> model) where TId : struct
    {
      dto.Id = model.Id;
      dto.ChangeTimestamp = model.DateLastUpdated;
      dto.ChangeApplicationId = model.ApplicationId;
      dto.IsDeleted = model.Deleted;
      dto.Etag = model.Etag;
    }

    /// <summary>
    /// Fills a result item from its response wrapper. The constraints tie the model, the DTO and
    /// the wrapper to one TId, so a Guid-keyed response can only fill a Guid-keyed result.
    /// </summary>
    private static void SetSyncMultiStatusResultBaseProperties<TModel, TDto, TId>(
      this SyncMultiStatusResult<TModel, TId> model, SyncMultiStatusResponseDto<TDto, TId> dto) where TModel : BaseTypedModel<TId> where TDto : AuditableDto<TId> where TId : struct
    {
      model.Id = dto.Id;
      model.Etag = dto.Etag;
      model.Status = dto.Status;
      model.Error = dto.Error;
    }

    /// <summary>
    /// This is the only collection helper that checks for null. A null list gives null, and an
    /// empty list gives an empty List.
    /// </summary>
    private static List<MicrophoneMeasurement> GetMicrophoneMeasurements(
      IReadOnlyCollection<MicrophoneMeasurementDto> dtoList)
    {
      if (dtoList == null) return null;
      // VerificationStatus turns the DTO's None into null and casts every other member by its
      // numeric value. The two enums must therefore keep matching numbers for all other members: a
      // DTO member with value 2 becomes whichever model member has value 2.
      return dtoList.Select(x => new MicrophoneMeasurement()
      {
        BaselineCaptured = x.BaselineCaptured,
        CalibrationDate = x.CalibrationDate,
        HasVerificationPassed = x.HasVerificationPassed,
        LastVerificationDate = x.LastVerificationDate,
        MeasurementMicrophoneSensitivity = x.MeasurementMicrophoneSensitivity,
        ReferenceMicrophoneSensitivity = x.ReferenceMicrophoneSensitivity,
        VerificationStatus =
          x.VerificationStatus == MicrophoneVerificationStatusDto.None
            ? (MicrophoneVerificationStatus?)null
            : (MicrophoneVerificationStatus)x.VerificationStatus,
        Verify_RMS_SPLX_Z = x.VerifyRmsSplxZ,
        Verify_RMS_SPLY_Z = x.VerifyRmsSplyZ,
        SPL_REF_OB = x.SPL_REF_OB,
        SPL_MEAS_OB = x.SPL_MEAS_OB,
        H3_OB = x.H3_OB
      }).ToList();
    }

    /// <summary>
    /// Reverse of the status rule: null becomes None and other values are cast by number. Null and
    /// None survive a round trip either way, except that a model value whose number equals None's
    /// would come back as null.
    /// </summary>
    private static IReadOnlyCollection<MicrophoneMeasurementDto> GetMicrophoneMeasurements(
      IReadOnlyCollection<MicrophoneMeasurement> modelList)
    {
      // Verify_RMS_SPLX_Z and Verify_RMS_SPLY_Z become VerifyRmsSplxZ and VerifyRmsSplyZ. The SPL
      // and H3 fields keep their names on both sides.
      return modelList.Select(x => new MicrophoneMeasurementDto()
      {
        BaselineCaptured = x.BaselineCaptured,
        CalibrationDate = x.CalibrationDate,
        HasVerificationPassed = x.HasVerificationPassed,
        LastVerificationDate = x.LastVerificationDate,
        MeasurementMicrophoneSensitivity = x.MeasurementMicrophoneSensitivity,
        ReferenceMicrophoneSensitivity = x.ReferenceMicrophoneSensitivity,
        VerificationStatus = x.VerificationStatus == null
          ? MicrophoneVerificationStatusDto.None
          : (MicrophoneVerificationStatusDto)x.VerificationStatus.Value,
        VerifyRmsSplxZ = x.Verify_RMS_SPLX_Z,
        VerifyRmsSplyZ = x.Verify_RMS_SPLY_Z,
        SPL_REF_OB = x.SPL_REF_OB,
        SPL_MEAS_OB = x.SPL_MEAS_OB,
        H3_OB = x.H3_OB
      }).ToList();
    }

    /// <summary>
    /// There is no null check, so a null dtoList throws ArgumentNullException from Select.
    /// Baseline, Calibration and Frequency copy under the same names.
    /// </summary>
    private static List<MicrophoneBaseline> GetMicrophoneBaselines(IReadOnlyCollection<MicrophoneBaselineDto> dtoList)
    {
      return dtoList
        .Select(x => new MicrophoneBaseline
        {
          Baseline = x.Baseline,
          Calibration = x.Calibration,
          Frequency = x.Frequency
        }).ToList();
    }

    /// <summary>
    /// Mirror of the inbound overload. It returns a List exposed as IReadOnlyCollection, so callers
    /// get a new list on each call.
    /// </summary>
    private static IReadOnlyCollection<MicrophoneBaselineDto> GetMicrophoneBaselines(
      IReadOnlyCollection<MicrophoneBaseline> modelList)
    {
      return modelList
        .Select(x => new MicrophoneBaselineDto
        {
          Baseline = x.Baseline,
          Calibration = x.Calibration,
          Frequency = x.Frequency
        }).ToList();
    }

    /// <summary>
    /// DSP_, SSL_ and USB_FirmwareVersion become DspFirmwareVersion, SslFirmwareVersion and
    /// UsbFirmwareVersion. InspectionDate keeps its name. A null list throws from Select.
    /// </summary>
    private static IReadOnlyCollection<SpeakerHistoryDto> GetSpeakerHistoryList(IReadOnlyCollection<SpeakerHistory> modelList)
    {
      return modelList.Select(x => new SpeakerHistoryDto
      {
        DspFirmwareVersion = x.DSP_FirmwareVersion,
        SslFirmwareVersion = x.SSL_FirmwareVersion,
        UsbFirmwareVersion = x.USB_FirmwareVersion,
        InspectionDate = x.InspectionDate
      }).ToList();
    }

    /// <summary>
    /// Inbound mirror of the history mapping, with the same three renames reversed.
    /// </summary>
    private static List<SpeakerHistory> GetSpeakerHistoryList(IReadOnlyCollection<SpeakerHistoryDto> dtoList)
    {
      return dtoList.Select(x => new SpeakerHistory
      {
        DSP_FirmwareVersion = x.DspFirmwareVersion,
        SSL_FirmwareVersion = x.SslFirmwareVersion,
        USB_FirmwareVersion = x.UsbFirmwareVersion,
        InspectionDate = x.InspectionDate
      }).ToList();
    }

    /// <summary>
    /// Null in gives null out. Upper-snake model names become Pascal DTO names, for example
    /// L_RMS_SPLX_A to LRmsSplxA and U_F_PAR_LAB_B to UfParLabB. The u_fit, u_measurement and
    /// u_spectrum_ fields, along with the two validation-result properties' values, pass through
    /// unchanged.
    /// </summary>
    private static FilteredResultsDto GetFilteredResults(FilteredResults model)
    {
      if (model == null)
      {
        return null;
      }
      else
      {
        return new FilteredResultsDto
        {
          FParB = model.F_PAR_B,
          FParL = model.F_PAR_L,
          FParR = model.F_PAR_R,
          
          LRmsSplxA = model.L_RMS_SPLX_A,
          CoherenceValidationResults = model.CoherenceValidationResults,
          LRmsSplxC = model.L_RMS_SPLX_C,
          LRmsSplxZ = model.L_RMS_SPLX_Z,
          LRmsSplyA = model.L_RMS_SPLY_A,
          LRmsSplyC = model.L_RMS_SPLY_C,
          LRmsSplyZ = model.L_RMS_SPLY_Z,
          MinimumSplToForceError = model.MinimumSPLToForceError,
          MinimumSplToForceRetryFitTest = model.MinimumSPLToForceRetryFitTest,
          OutcomeB = model.OUTCOME_B,
          OutcomeL = model.OUTCOME_L,
          OutcomeR = model.OUTCOME_R,

          RRmsSplxA = model.R_RMS_SPLX_A,
          RRmsSplxC = model.R_RMS_SPLX_C,
          RRmsSplxZ = model.R_RMS_SPLX_Z,
          RRmsSplyA = model.R_RMS_SPLY_A,
          RRmsSplyC = model.R_RMS_SPLY_C,
          RRmsSplyZ = model.R_RMS_SPLY_Z,
          SealL = model.SEAL_L,
          SealR = model.SEAL_R,
          SplValidationResults = model.SPLValidationResults,

          UfParB = model.U_F_PAR_B,
          UfParL = model.U_F_PAR_L,
          UfParLabB = model.U_F_PAR_LAB_B,
          UfParR = model.U_F_PAR_R,

          u_fit = model.u_fit,
          u_measurement = model.u_measurement,
          u_spectrum_B = model.u_spectrum_B,
          u_spectrum_L = model.u_spectrum_L,
          u_spectrum_R = model.u_spectrum_R
        };
      }
    }

    /// <summary>
    /// Inbound mirror. The two u_spectrum assignments appear in a different order from the outbound
    /// method, but each property reads its own source, so the result is the same.
    /// </summary>
    private static FilteredResults GetFilteredResults(FilteredResultsDto dto)
    {
      if (dto == null)
      {
        return null;
      }
      else
      {
        return new FilteredResults
        {
          F_PAR_B = dto.FParB,
          F_PAR_L = dto.FParL,
          F_PAR_R = dto.FParR,
        
          L_RMS_SPLX_A = dto.LRmsSplxA,
          CoherenceValidationResults = dto.CoherenceValidationResults,
          L_RMS_SPLX_C = dto.LRmsSplxC,
          L_RMS_SPLX_Z = dto.LRmsSplxZ,
          L_RMS_SPLY_A = dto.LRmsSplyA,
          L_RMS_SPLY_C = dto.LRmsSplyC,
          L_RMS_SPLY_Z = dto.LRmsSplyZ,
          MinimumSPLToForceError = dto.MinimumSplToForceError,
          MinimumSPLToForceRetryFitTest = dto.MinimumSplToForceRetryFitTest,
          OUTCOME_B = dto.OutcomeB,
          OUTCOME_L = dto.OutcomeL,
          OUTCOME_R = dto.OutcomeR,

          R_RMS_SPLX_A = dto.RRmsSplxA,
          R_RMS_SPLX_C = dto.RRmsSplxC,
          R_RMS_SPLX_Z = dto.RRmsSplxZ,
          R_RMS_SPLY_A = dto.RRmsSplyA,
          R_RMS_SPLY_C = dto.RRmsSplyC,
          R_RMS_SPLY_Z = dto.RRmsSplyZ,
          SEAL_L = dto.SealL,
          SEAL_R = dto.SealR,
          SPLValidationResults = dto.SplValidationResults,

          U_F_PAR_B = dto.UfParB,
          U_F_PAR_L = dto.UfParL,
          U_F_PAR_LAB_B = dto.UfParLabB,
          U_F_PAR_R = dto.UfParR,

          u_fit = dto.u_fit,
          u_measurement = dto.u_measurement,
          u_spectrum_B = dto.u_spectrum_B,
          u_spectrum_R = dto.u_spectrum_R,
          u_spectrum_L = dto.u_spectrum_L
        };
      }
    }

    /// <summary>
    /// Null in gives null out. The data is 14 prefix groups, each with one field per suffix 125,
    /// 250, 500, 1000, 2000, 4000 and 8000, making 98 fields. Each model name is the DTO name split
    /// at its parts, such as LSplMeas500 to L_SPL_MEAS_500.
    /// </summary>
    private static OB_Data GetObData(ObDataDto dto)
    {
      if (dto == null)
      {
        return null;
      }
      else
      {
        // In the DTO names for the H3 fields, the band number runs straight on after the prefix,
        // so Lh31000 is L_H3_1000 and Lh3125 is L_H3_125. A new band must follow this pattern in
        // both methods.
        return new OB_Data
        {
          B_PAR_1000 = dto.BPar1000,
          B_PAR_125 = dto.BPar125,
          B_PAR_2000 = dto.BPar2000,
          B_PAR_250 = dto.BPar250,
          B_PAR_4000 = dto.BPar4000,
          B_PAR_500 = dto.BPar500,
          B_PAR_8000 = dto.BPar8000,
          B_UNC_1000 = dto.BUnc1000,
          B_UNC_125 = dto.BUnc125,
          B_UNC_2000 = dto.BUnc2000,
          B_UNC_250 = dto.BUnc250,
          B_UNC_4000 = dto.BUnc4000,
          B_UNC_500 = dto.BUnc500,
          B_UNC_8000 = dto.BUnc8000,
          L_COH_1000 = dto.LCoh1000,
          L_COH_125 = dto.LCoh125,
          L_COH_2000 = dto.LCoh2000,
          L_COH_250 = dto.LCoh250,
          L_COH_4000 = dto.LCoh4000,
          L_COH_500 = dto.LCoh500,
          L_COH_8000 = dto.LCoh8000,
          L_PAR_1000 = dto.LPar1000,
          L_PAR_125 = dto.LPar125,
          L_PAR_2000 = dto.LPar2000,
          L_PAR_250 = dto.LPar250,
          L_PAR_4000 = dto.LPar4000,
          L_PAR_500 = dto.LPar500,
          L_PAR_8000 = dto.LPar8000,
          L_SPL_MEAS_1000 = dto.LSplMeas1000,
          L_SPL_MEAS_125 = dto.LSplMeas125,
          L_SPL_MEAS_2000 = dto.LSplMeas2000,
          L_SPL_MEAS_250 = dto.LSplMeas250,
          L_SPL_MEAS_4000 = dto.LSplMeas4000,
          L_SPL_MEAS_500 = dto.LSplMeas500,
          L_SPL_MEAS_8000 = dto.LSplMeas8000,
          L_SPL_REF_1000 = dto.LSplRef1000,
          L_SPL_REF_125 = dto.LSplRef125,
          L_SPL_REF_2000 = dto.LSplRef2000,
          L_SPL_REF_250 = dto.LSplRef250,
          L_SPL_REF_4000 = dto.LSplRef4000,
          L_SPL_REF_500 = dto.LSplRef500,
          L_SPL_REF_8000 = dto.LSplRef8000,
          L_UNC_1000 = dto.LUnc1000,
          L_UNC_125 = dto.LUnc125,
          L_UNC_2000 = dto.LUnc2000,
          L_UNC_250 = dto.LUnc250,
          L_UNC_4000 = dto.LUnc4000,
          L_UNC_500 = dto.LUnc500,
          L_UNC_8000 = dto.LUnc8000,
          L_H3_1000 = dto.Lh31000,
          L_H3_125 = dto.Lh3125,
          L_H3_2000 = dto.Lh32000,
          L_H3_250 = dto.Lh3250,
          L_H3_4000 = dto.Lh34000,
          L_H3_500 = dto.Lh3500,
          L_H3_8000 = dto.Lh38000,
          R_COH_1000 = dto.RCoh1000,
          R_COH_125 = dto.RCoh125,
          R_COH_2000 = dto.RCoh2000,
          R_COH_250 = dto.RCoh250,
          R_COH_4000 = dto.RCoh4000,
          R_COH_500 = dto.RCoh500,
          R_COH_8000 = dto.RCoh8000,
          R_PAR_1000 = dto.RPar1000,
          R_PAR_125 = dto.RPar125,
          R_PAR_2000 = dto.RPar2000,
          R_PAR_250 = dto.RPar250,
          R_PAR_4000 = dto.RPar4000,
          R_PAR_500 = dto.RPar500,
          R_PAR_8000 = dto.RPar8000,
          R_SPL_MEAS_1000 = dto.RSplMeas1000,
          R_SPL_MEAS_125 = dto.RSplMeas125,
          R_SPL_MEAS_2000 = dto.RSplMeas2000,
          R_SPL_MEAS_250 = dto.RSplMeas250,
          R_SPL_MEAS_4000 = dto.RSplMeas4000,
          R_SPL_MEAS_500 = dto.RSplMeas500,
          R_SPL_MEAS_8000 = dto.RSplMeas8000,
          R_SPL_REF_1000 = dto.RSplRef1000,
          R_SPL_REF_125 = dto.RSplRef125,
          R_SPL_REF_2000 = dto.RSplRef2000,
          R_SPL_REF_250 = dto.RSplRef250,
          R_SPL_REF_4000 = dto.RSplRef4000,
          R_SPL_REF_500 = dto.RSplRef500,
          R_SPL_REF_8000 = dto.RSplRef8000,
          R_UNC_1000 = dto.RUnc1000,
          R_UNC_125 = dto.RUnc125,
          R_UNC_2000 = dto.RUnc2000,
          R_UNC_250 = dto.RUnc250,
          R_UNC_4000 = dto.RUnc4000,
          R_UNC_500 = dto.RUnc500,
          R_UNC_8000 = dto.RUnc8000,
          R_H3_1000 = dto.Rh31000,
          R_H3_125 = dto.Rh3125,
          R_H3_2000 = dto.Rh32000,
          R_H3_250 = dto.Rh3250,
          R_H3_4000 = dto.Rh34000,
          R_H3_500 = dto.Rh3500,
          R_H3_8000 = dto.Rh38000
        };
      }
    }

    /// <summary>
    /// Outbound mirror of the 98-field copy. A null OB_Data stays null in the DTO instead of
    /// becoming an object full of defaults.
    /// </summary>
    private static ObDataDto GetObData(OB_Data model)
    {
      if (model == null)
      {
        return null;
      }
      else
      {
        // Renames run from upper-snake to Pascal case, for example R_SPL_REF_4000 to RSplRef4000.
        // The H3 groups again join prefix and band, as in Rh38000.
        return new ObDataDto
        {
          BPar1000 = model.B_PAR_1000,
          BPar125 = model.B_PAR_125,
          BPar2000 = model.B_PAR_2000,
          BPar250 = model.B_PAR_250,
          BPar4000 = model.B_PAR_4000,
          BPar500 = model.B_PAR_500,
          BPar8000 = model.B_PAR_8000,
          BUnc1000 = model.B_UNC_1000,
          BUnc125 = model.B_UNC_125,
          BUnc2000 = model.B_UNC_2000,
          BUnc250 = model.B_UNC_250,
          BUnc4000 = model.B_UNC_4000,
          BUnc500 = model.B_UNC_500,
          BUnc8000 = model.B_UNC_8000,
          LCoh1000 = model.L_COH_1000,
          LCoh125 = model.L_COH_125,
          LCoh2000 = model.L_COH_2000,
          LCoh250 = model.L_COH_250,
          LCoh4000 = model.L_COH_4000,
          LCoh500 = model.L_COH_500,
          LCoh8000 = model.L_COH_8000,
          LPar1000 = model.L_PAR_1000,
          LPar125 = model.L_PAR_125,
          LPar2000 = model.L_PAR_2000,
          LPar250 = model.L_PAR_250,
          LPar4000 = model.L_PAR_4000,
          LPar500 = model.L_PAR_500,
          LPar8000 = model.L_PAR_8000,
          LSplMeas1000 = model.L_SPL_MEAS_1000,
          LSplMeas125 = model.L_SPL_MEAS_125,
          LSplMeas2000 = model.L_SPL_MEAS_2000,
          LSplMeas250 = model.L_SPL_MEAS_250,
          LSplMeas4000 = model.L_SPL_MEAS_4000,
          LSplMeas500 = model.L_SPL_MEAS_500,
          LSplMeas8000 = model.L_SPL_MEAS_8000,
          LSplRef1000 = model.L_SPL_REF_1000,
          LSplRef125 = model.L_SPL_REF_125,
          LSplRef2000 = model.L_SPL_REF_2000,
          LSplRef250 = model.L_SPL_REF_250,
          LSplRef4000 = model.L_SPL_REF_4000,
          LSplRef500 = model.L_SPL_REF_500,
          LSplRef8000 = model.L_SPL_REF_8000,
          LUnc1000 = model.L_UNC_1000,
          LUnc125 = model.L_UNC_125,
          LUnc2000 = model.L_UNC_2000,
          LUnc250 = model.L_UNC_250,
          LUnc4000 = model.L_UNC_4000,
          LUnc500 = model.L_UNC_500,
          LUnc8000 = model.L_UNC_8000,
          Lh31000 = model.L_H3_1000,
          Lh3125 = model.L_H3_125,
          Lh32000 = model.L_H3_2000,
          Lh3250 = model.L_H3_250,
          Lh34000 = model.L_H3_4000,
          Lh3500 = model.L_H3_500,
          Lh38000 = model.L_H3_8000,
          RCoh1000 = model.R_COH_1000,
          RCoh125 = model.R_COH_125,
          RCoh2000 = model.R_COH_2000,
          RCoh250 = model.R_COH_250,
          RCoh4000 = model.R_COH_4000,
          RCoh500 = model.R_COH_500,
          RCoh8000 = model.R_COH_8000,
          RPar1000 = model.R_PAR_1000,
          RPar125 = model.R_PAR_125,
          RPar2000 = model.R_PAR_2000,
          RPar250 = model.R_PAR_250,
          RPar4000 = model.R_PAR_4000,
          RPar500 = model.R_PAR_500,
          RPar8000 = model.R_PAR_8000,
          RSplMeas1000 = model.R_SPL_MEAS_1000,
          RSplMeas125 = model.R_SPL_MEAS_125,
          RSplMeas2000 = model.R_SPL_MEAS_2000,
          RSplMeas250 = model.R_SPL_MEAS_250,
          RSplMeas4000 = model.R_SPL_MEAS_4000,
          RSplMeas500 = model.R_SPL_MEAS_500,
          RSplMeas8000 = model.R_SPL_MEAS_8000,
          RSplRef1000 = model.R_SPL_REF_1000,
          RSplRef125 = model.R_SPL_REF_125,
          RSplRef2000 = model.R_SPL_REF_2000,
          RSplRef250 = model.R_SPL_REF_250,
          RSplRef4000 = model.R_SPL_REF_4000,
          RSplRef500 = model.R_SPL_REF_500,
          RSplRef8000 = model.R_SPL_REF_8000,
          RUnc1000 = model.R_UNC_1000,
          RUnc125 = model.R_UNC_125,
          RUnc2000 = model.R_UNC_2000,
          RUnc250 = model.R_UNC_250,
          RUnc4000 = model.R_UNC_4000,
          RUnc500 = model.R_UNC_500,
          RUnc8000 = model.R_UNC_8000,
          Rh31000 = model.R_H3_1000,
          Rh3125 = model.R_H3_125,
          Rh32000 = model.R_H3_2000,
          Rh3250 = model.R_H3_250,
          Rh34000 = model.R_H3_4000,
          Rh3500 = model.R_H3_500,
          Rh38000 = model.R_H3_8000
        };
      }
    }
  }
}
