/*
 * Plain immutable records for room generation. One holds how much exploration a severity level
 * needs as a min/max pair. The other holds, per entity, the room types that may contain it and an
 * amount array per severity.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataRoomSeverityEffect
{
	public readonly float _ExplorationNeededMin;
	public readonly float _ExplorationNeededMax;

	public DataRoomSeverityEffect (float explMin, float explMax)
	{
		_ExplorationNeededMin = explMin;
		_ExplorationNeededMax = explMax;
	}
}

public class DataEntityDistribution
{
	public readonly List<E_RoomType> _AllowedRoomTypes;
	public readonly int[] _AmountPerSeverity;

	public DataEntityDistribution (List<E_RoomType> allowedRoomTypes, int[] amountPerSeverity)
	{
		_AllowedRoomTypes = allowedRoomTypes;
		_AmountPerSeverity = amountPerSeverity;
	}
}
