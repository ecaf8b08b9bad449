/*
 * Collection scopes, where GLOBAL is 0 and FRIENDS follows as 1.
 */
using UnityEngine;
public enum GPCollectionType
	{
		GLOBAL = 0,
		FRIENDS
}
