/*
 * Runs each cloud job of the library once, in order, against a server whose base URL, user name
 * and password come from the command line, and prints what each returns. It first shows two
 * expected failures, a sync before login and a login with a wrong password, each caught by its own
 * exception type. After a real login it reads companies, operators and employees from the cloud,
 * stores a day of local records in ResultsDB, syncs them and prints the counts from
 * WebApiService.LastSyncResult. Version, link, incidence and logo calls follow, then logout and
 * removal of the temporary logo directory. The signed-in user and the last sync result are static
 * properties of WebApiService, read by the later steps.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
using ConnectedSafety.Services.Sdk.Exceptions;
using EARfit.BusinessServices.Services;
using EARfit5.Database;
using EARfit5.Models;

namespace EARfit.Example
{
  /// <summary>
  /// Uses each job of the library once against the cloud API stand-in, as the host program does.
  /// Arguments: the base URL, the user name and the password.
  /// </summary>
  public static class Program
  {
    public static async Task Main(string[] args)
    {
      // Sends anything written through System.Diagnostics.Trace to the console, so library trace
      // output is mixed with the lines printed here.
      Trace.Listeners.Add(new ConsoleTraceListener());
      // With fewer than three arguments this indexing throws IndexOutOfRangeException before any
      // call is made.
      var (baseUrl, username, password) = (args[0], args[1], args[2]);

      // Only prints whether GetInstance returns null for a null URL; the service used afterwards
      // comes from the next line.
      Console.WriteLine($"GetInstance with an empty URL gives null: {WebApiService.GetInstance(null) == null}");
      var service = WebApiService.GetInstance(baseUrl);

      try
      {
        // Only InvalidOperationException is caught here, so any other exception from a sync made
        // before login ends Main.
        await service.SyncAsync(Path.GetTempPath(), Progress);
      }
      catch (InvalidOperationException exc)
      {
        Console.WriteLine($"Sync before log in: {exc.Message}");
      }

      try
      {
        // Appending a suffix makes the password wrong on purpose; only
        // UnauthorizedCommunicationException is caught, and any other failure ends Main.
        await service.LoginAsync(NewLogin(username, password + "-wrong"));
      }
      catch (UnauthorizedCommunicationException exc)
      {
        Console.WriteLine($"Log in with a wrong password: {exc.Message}");
      }

      await service.LoginAsync(NewLogin(username, password));
      // CurrentUser is read after LoginAsync completes, so it holds the user of this login; later
      // steps take the company id and the incidence email from it.
      var user = WebApiService.CurrentUser;
      Console.WriteLine($"Logged in as {user.Username} of company {user.CompanyGuid}");

      // Progress is passed as the callback for each read, so every percentage and message is
      // printed as it arrives.
      var companies = await service.GetCurrentUserCompaniesAsync(Progress);
      Console.WriteLine($"Companies: {string.Join(", ", companies.Select(x => x.Name))}");
      var operators = await service.GetAllOperatorsAsync(Progress);
      Console.WriteLine($"Operators: {string.Join(", ", operators.Select(x => $"{x.FirstName} {x.LastName}"))}");
      var employees = await service.GetAllEmployeesAsync(Progress);
      Console.WriteLine($"Employees: {string.Join(", ", employees.Select(x => $"{x.FirstName} {x.LastName}"))}");

      // The local records of a day of fit tests, put into the local database as the program does.
      var companyId = user.CompanyGuid;
      // Later statements write every record through this one instance and read the company row
      // back from it after the sync.
      var db = ResultsDB.Instance;
      // SyncAsync later receives this directory as its logo path.
      var logoPath = Directory.CreateTempSubdirectory().FullName;
      // Names the four-byte file after the company id with a .png extension in that directory.
      File.WriteAllBytes(Path.Combine(logoPath, $"{companyId}.png"), new byte[] { 137, 80, 78, 71 });
      // Single throws if the user's own company id is not in the fetched list exactly once.
      db.CompanyRowUpdate(companies.Single(x => x.Id == companyId));
      var newOperator = new Operator() { Id = Guid.NewGuid(), CompanyGuid = companyId, FirstName = "Hana", LastName = "Ortiz" };
      var newEmployees = new List<Employee>()
      {
        new Employee() { Id = Guid.NewGuid(), CompanyGuid = companyId, FirstName = "Ivo", LastName = "Park", Exposure = 91 },
        new Employee() { Id = Guid.NewGuid(), CompanyGuid = companyId, FirstName = "Jia", LastName = "Quinn", Exposure = 87 }
      };
      // One microphone is assigned to both ears of the session, so both the left and right ids and
      // serial numbers point at it.
      var microphone = new Microphone() { Id = Guid.NewGuid(), MicrophoneSN = "MIC-1001" };
      var session = new Session()
      {
        Id = Guid.NewGuid(), CompanyGuid = companyId, VisitDate = DateTime.Now, OperatorID = newOperator.Id, EmployeeID = newEmployees[0].Id,
        LeftMicrophoneID = microphone.Id, LeftMicrophoneSerialNumber = microphone.MicrophoneSN,
        RightMicrophoneID = microphone.Id, RightMicrophoneSerialNumber = microphone.MicrophoneSN
      };
      // The second test has a null right SKU, the case covered by the note on
      // FitTest.LeftProductSKU; the third uses employees[0], so the cloud must return at least one
      // employee.
      var fitTests = new List<FitTest>()
      {
        NewFitTest(companyId, session, newEmployees[0].Id, "FP-100", "FP-100"),
        NewFitTest(companyId, session, newEmployees[1].Id, "FP-100", null),
        // The fit test that the cloud holds as changed by another application.
        NewFitTest(companyId, session, employees[0].Id, "FP-100", "FP-100")
      };
      // These fixed values replace the random Id and empty Etag that NewFitTest gives, and they
      // must be set before BatchModelsUpdate stores the list.
      fitTests[2].Id = Guid.Parse("f0000000-0000-0000-0000-000000000001");
      fitTests[2].Etag = "f1-1";
      // Records are stored before the records that point to them: operator, employees and
      // microphone, then the session, then the fit tests.
      db.BatchModelsUpdate(new List<Operator>() { newOperator });
      db.BatchModelsUpdate(newEmployees);
      db.BatchModelsUpdate(new List<Microphone>() { microphone });
      db.SessionListUpdate(new List<Session>() { session });
      db.BatchModelsUpdate(fitTests);

      // The handler is attached before SyncAsync so it is in place if the sync raises the event.
      service.ExternallyModifiedFitTestsEvent += (sender, e) =>
        Console.WriteLine($"Fit tests changed in the cloud: {string.Join(", ", e.ModifiedDataIds)}");
      await service.SyncAsync(logoPath, Progress);
      // LastSyncResult is read right after the awaited sync, so it holds the result of that sync.
      var result = WebApiService.LastSyncResult;
      Console.WriteLine($"Sync: {result.SucceededCount} succeeded, {result.ConflictedCount} conflicted, {result.ExternalCount} external, {result.ErrorsCount} errors");

      // Only results with a non-null Error are printed; successful ones are skipped.
      foreach (var error in result.FitTestResults.Where(x => x.Error != null))
        Console.WriteLine($"Fit test {error.Id}: {error.Error}");

      // Reads the company row back from the database after the sync rather than using the object
      // passed to CompanyRowUpdate.
      Console.WriteLine($"Company logo: {db.CompanyRowGet(companyId).LogoUrl}");
      // Prints the in-memory session object as built above; nothing reloads it from the database.
      Console.WriteLine($"Session microphone: {session.LeftMicrophoneID}");

      var versions = await service.GetVersions();
      Console.WriteLine($"Installer version: {versions.Installer.Value}");
      // This overload sends the caller's installer and firmware versions; the call on the line
      // above sends none.
      versions = await service.GetVersions(new GetEARfitVersionDto() { InstallerVersion = "5.0.0", FirmwareVersion = "3.0.0" });
      Console.WriteLine($"Firmware version: {versions.Firmware.Value}");
      Console.WriteLine($"Download URL: {service.GetDownloadUrl()}");
      var links = await service.GetLinks();
      Console.WriteLine($"Links: {string.Join(", ", links.Links.Select(x => $"{x.Name} {x.Url}"))}");
      await service.ReportIncidence(new IncidenceModelDto() { Email = user.Username, Description = "The speaker did not start on the first try" });
      Console.WriteLine("Incidence reported");
      Console.WriteLine($"Company logo deleted: {await service.DeleteCompanyLogoAsync(companyId)}");
      // Logout is static; the next line checks that it cleared CurrentUser.
      WebApiService.Logout();
      Console.WriteLine($"Logged out: {WebApiService.CurrentUser == null}");
      // The recursive delete removes the logo file together with its directory.
      Directory.Delete(logoPath, true);
    }

    private static Login NewLogin(string username, string password)
    {
      // NetworkCredential is used only to turn the plain password string into the SecureString
      // that Login holds; its user name is left empty.
      return new Login() { Username = username, Password = new NetworkCredential(string.Empty, password).SecurePassword };
    }

    /// <summary>
    /// Each call makes a new random Id, copies the session's id and VisitDate, and fixes the
    /// product ids at 1 for the left and 2 for the right; only the SKUs vary.
    /// </summary>
    private static FitTest NewFitTest(Guid companyId, Session session, Guid employeeId, string leftSku, string rightSku)
    {
      return new FitTest()
      {
        Id = Guid.NewGuid(), CompanyGuid = companyId, SessionID = session.Id, EmployeeId = employeeId, VisitDate = session.VisitDate,
        LeftProductID = 1, LeftProductSKU = leftSku, RightProductID = 2, RightProductSKU = rightSku
      };
    }

    /// <summary>
    /// Matches the progress callback shape (percent, message) that the sync and read calls take,
    /// and prints one console line per report.
    /// </summary>
    private static void Progress(int percent, string message)
    {
      Console.WriteLine($"{percent}% {message}");
    }
  }
}
