// Stand-in for the GreedyGame SDK's ad manager GreedyGame.Runtime.Common.GreedyAdManager (not its
// code): FetchAdHead shows the floating ad head of a unit, RemoveAllAdHead takes them all away;
// it keeps the unit ids of the shown ad heads and logs.
using System.Collections.Generic;
using UnityEngine;

namespace GreedyGame.Runtime.Common
{
	public class GreedyAdManager
	{
		private static GreedyAdManager instance;

		public static GreedyAdManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GreedyAdManager();
				}
				return instance;
			}
		}

		/// <summary> Unit ids of the ad heads now shown. </summary>
		public List<string> AdHeads { get; private set; } = new List<string>();

		public void FetchAdHead(string unitId)
		{
			if (!AdHeads.Contains(unitId))
			{
				AdHeads.Add(unitId);
			}
			Debug.Log(":: GreedyAdManager :: FetchAdHead :: " + unitId);
		}

		public void RemoveAllAdHead()
		{
			AdHeads.Clear();
			Debug.Log(":: GreedyAdManager :: RemoveAllAdHead");
		}
	}
}
