using System;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;

namespace PxeServices.Security
{
  /// <summary>
  /// Hands the claims that the Authenticator found to the caller's authorization context
  /// </summary>
  public class PxeAuthorizationPolicy : IAuthorizationPolicy
  {
    private readonly ClaimSet claims;

    public PxeAuthorizationPolicy(ClaimSet claims)
    {
      this.claims = claims;
    }

    public string Id { get; } = Guid.NewGuid().ToString();

    public ClaimSet Issuer => ClaimSet.System;

    public bool Evaluate(EvaluationContext evaluationContext, ref object state)
    {
      evaluationContext.AddClaimSet(this, claims);
      return true;
    }
  }
}
