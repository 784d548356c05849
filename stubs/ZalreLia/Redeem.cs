// Stand-in for the ZalreLia redeem-code server: codes and their rewards from the RedeemCodes.json data file; an unknown or used code answers invalid; a code is used once (kept under persistentDataPath).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalreLia.ReedemRewardAPI
{
	public class ReedemRewardData
	{
		// The reward as the game's RewardsContainer JSON.
		public string DeveloperData;
		public bool IsCollected, IsError;
	}

	public static class ReedemReward
	{
		public delegate void ReedemRewardDelegate(ReedemRewardData _result);

		class Code
		{
			public string code;
			public JToken reward;
		}

		public static void Reedem(string _code, ReedemRewardDelegate _onResult)
		{
			Code found = SdkData.Json<List<Code>>("RedeemCodes.json").Find(c => string.Equals(c.code, (_code ?? string.Empty).Trim(), System.StringComparison.OrdinalIgnoreCase));
			SdkData.State state = SdkData.LoadState();
			ReedemRewardData result = new ReedemRewardData { IsError = found == null, IsCollected = found != null && state.usedCodes.Contains(found.code) };
			if (!result.IsError && !result.IsCollected)
			{
				result.DeveloperData = found.reward.ToString(Formatting.None);
				state.usedCodes.Add(found.code);
				SdkData.SaveState(state);
			}
			SdkRunner.Later(() => _onResult(result));
		}
	}
}
