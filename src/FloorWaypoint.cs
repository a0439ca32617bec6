/*
 * A waypoint node linked to a next and a previous neighbour, with a busy flag that callers set and
 * clear to claim it. Each neighbour getter falls back to the other link when its own is unset, so
 * a walker at an end node turns back.
 */
using UnityEngine;

public class FloorWaypoint : MonoBehaviour {
	[SerializeField] private FloorWaypoint nextWaypoint;
	[SerializeField] private FloorWaypoint previousWaypoint;
	private bool isBusy;


	public bool GetBusyStatus()
	{
		return isBusy;
	}

	public void SetBusy()
	{
		isBusy = true;
	}

	public void SetFree()
	{
		isBusy = false;
	}

	public void SetNextWaypoint(FloorWaypoint wp)
	{
		nextWaypoint = wp;
	}

	public void SetPreviousWaypoint(FloorWaypoint wp)
	{
		previousWaypoint = wp;
	}

	public bool isNextWaypointExist()
	{
		return nextWaypoint != null;
	}

	public bool isPreviousWaypointExist()
	{
		return previousWaypoint != null;
	}

	public FloorWaypoint GetNextWaypoint()
	{
		// Returns null only when both links are unset.
		return nextWaypoint != null ? nextWaypoint : previousWaypoint;
	}

	public FloorWaypoint GetPreviousWaypoint()
	{
		return previousWaypoint != null ? previousWaypoint : nextWaypoint;
	}
}
