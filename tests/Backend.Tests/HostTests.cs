/*
 * Checks the service host itself: an echo that needs no credentials, a session from sign-in to
 * end, refusal and logging of bad sign-ins, and the per-agency seat limit. Session and log rows
 * are read from the system database BackEnd.DBSys rather than from the agency's.
 */
using System;
using System.ServiceModel;
using PxeServices;
using PxeServices.PxeSystem;
using Xunit;

namespace Backend.Tests
{
  public class HostTests
  {
    [Fact]
    public void DiagnosticsEchoesToAnyCaller()
    {
      Assert.Equal("ping", BackEnd.Call<IDiagnostics, string>("Diagnostics", null, d => d.Echo("ping")));
    }

    [Fact]
    public void SignedInCallerGetsASessionThatEndMySessionEnds()
    {
      var sys = BackEnd.DBSys;
      BackEnd.CreateAgency("hostagency");
      // A call with no session key signs in and leaves the new key in BackEnd.SessionKey.
      BackEnd.Call<ISession>("Session", @"hostagency\ann", s => s.EndMySession());
      var key = BackEnd.SessionKey;
      Assert.NotNull(key);
      Assert.Equal(1L, sys.Scalar($"SELECT COUNT(*) FROM PxeSession WHERE SessionKey = '{key}'"));
      // Passing that key ends the session and removes its PxeSession row. Both calls are expected
      // to have a logged request with a matching response.
      BackEnd.Call<ISession>("Session", @"hostagency\ann", s => s.EndMySession(), sessionKey: key);
      Assert.Equal(0L, sys.Scalar($"SELECT COUNT(*) FROM PxeSession WHERE SessionKey = '{key}'"));
      Assert.Equal(2L, sys.Scalar(
        "SELECT COUNT(*) FROM LOGRequest Q INNER JOIN LOGResponse R ON R.LOGRequestID = Q.LOGRequestID WHERE Q.AgencyName = 'hostagency'"));
    }

    [Fact]
    public void WrongCredentialsAreRefusedAndLogged()
    {
      var sys = BackEnd.DBSys;
      BackEnd.CreateAgency("hostagency");
      // Clearing the bad-request log first lets the count below equal the three refused calls: a
      // wrong password, an unknown agency, and a user name with no agency part.
      sys.Execute("DELETE FROM LOGBadRequest");
      Assert.ThrowsAny<FaultException>(() => BackEnd.Call<ISession>("Session", @"hostagency\ann", s => s.EndMySession(), password: "wrong"));
      Assert.ThrowsAny<FaultException>(() => BackEnd.Call<ISession>("Session", @"noagency\ann", s => s.EndMySession()));
      Assert.ThrowsAny<FaultException>(() => BackEnd.Call<ISession>("Session", "ann", s => s.EndMySession()));
      Assert.Equal(3L, sys.Scalar("SELECT COUNT(*) FROM LOGBadRequest"));
    }

    [Fact]
    public void ASignInBeyondTheLicencesSeatsIsRefused()
    {
      BackEnd.CreateAgency("hostagency", seats: 1);
      // Removing all sessions first keeps leftover sessions from taking the single seat.
      BackEnd.DBSys.Execute("DELETE FROM PxeSession");
      BackEnd.Call<ISession>("Session", @"hostagency\ann", s => s.EndMySession());
      var fault = Assert.Throws<FaultException<PxeServiceFault>>(() => BackEnd.Call<ISession>("Session", @"hostagency\bob", s => s.EndMySession()));
      Assert.Equal("All sessions for this agency are in use.", fault.Detail.Reason);
    }
  }
}
