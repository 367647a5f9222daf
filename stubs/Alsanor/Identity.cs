// Stand-in for the maker SDK's Alsanor.Services.Identity: links platform identities (here only
// Google Play) to the backend user. No provider can sign in on this machine, so there is never
// an identity to validate and never a conflict to hand to the conflict handler.
using System;
using System.Collections.Generic;
using Alsanor.Lambda.Control.Monad;
using SdkLog = Dradeto.Alsanor.SDK.Logging.Log;
using SeverityId = Dradeto.Alsanor.SDK.Logging.SeverityId;

namespace Alsanor.Services.Identity
{
	public interface IIdentityProvider
	{
		bool isSignedIn { get; }
	}

	public class GooglePlayIdentityProvider : IIdentityProvider
	{
		// Google Play is not on this machine.
		public bool isSignedIn { get { return false; } }
	}

	public class PrimaryIdentityProvider
	{
		internal readonly IIdentityProvider _provider;

		public PrimaryIdentityProvider(IIdentityProvider provider)
		{
			_provider = provider;
		}
	}

	// The backend side of the identity service (SBS.IdentityServiceIntegration).
	public class SbsIdentityIntegration
	{
	}

	public class IdentityResult
	{
	}

	public class IdentityConflict
	{
	}

	public class IdentityService
	{
		readonly PrimaryIdentityProvider _primary;
		readonly List<IIdentityProvider> _secondary;

		public IdentityService(SbsIdentityIntegration integration, PrimaryIdentityProvider primary,
			List<IIdentityProvider> secondary, Action<Either<IdentityResult, IdentityConflict>> conflictHandler, string dataPath)
		{
			_primary = primary;
			_secondary = secondary;
		}

		public void ValidateIdentities()
		{
			bool anySignedIn = _primary._provider.isSignedIn || _secondary.Exists(p => p.isSignedIn);
			SdkLog.Write(SeverityId.Debug, "Identity", anySignedIn
				? "a provider is signed in, but there is no backend to validate it against"
				: "no provider signed in: nothing to validate");
		}
	}
}
