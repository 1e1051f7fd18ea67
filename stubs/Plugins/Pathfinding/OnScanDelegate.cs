// Stand-in for the A* Pathfinding Project: called after a scan of the graphs.
public delegate void OnScanDelegate(AstarPath script);
