/*
 * Contract returning heart, gold and furthest-level counts plus the last and current screen or
 * scene names.
 */
using UnityEngine;
using SettlersEngine;

public interface IGameDataProvider
{
	int					getHeartLeft					();
	int					getGoldLeft						();
	int					getFurthestLevel				();
	
	string				getLastScreen					();
	string				getLastScene					();
	string				getCurrentScreen				();
}
