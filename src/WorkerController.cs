using System.Collections.Generic;

/// <summary>
/// The rubble-clearing jobs in progress: a tile is listed from the moment its clear job is set
/// until the rubble is gone, so a second tap cannot start it twice.
/// </summary>
public class WorkerController
{
    static WorkerController workerController = null;

    private List<FloorBox> jobs = new List<FloorBox>();

    public static WorkerController Instance()
    {
        if (workerController == null)
        {
            workerController = new WorkerController();
        }
        return workerController;
    }

    public bool Contain(FloorBox _floorBox)
    {
        return jobs.Contains(_floorBox);
    }

    public bool AddJob(FloorBox _floorBox)
    {
        // Tiles destroyed by a rebuild of the island drop out here.
        jobs.RemoveAll(fb => fb == null);
        if (Contain(_floorBox))
        {
            return false;
        }
        jobs.Add(_floorBox);
        return true;
    }

    /// <summary>
    /// Sends the tile's targetWorkerCount idle actors; if too few are idle the job is dropped.
    /// </summary>
    public void StartJob(FloorBox _floorBox)
    {
        if (ActorController.Instance().CallActorWorkInBuilding(_floorBox, _floorBox.targetWorkerCount) == null)
        {
            _floorBox.StopWaitWorker();
            _floorBox.DeleteWorkData();
            RemoveJob(_floorBox);
        }
    }

    public void RemoveJob(FloorBox _floorBox)
    {
        jobs.Remove(_floorBox);
    }
}
