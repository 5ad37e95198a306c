// Stand-in for the EZ GUI plugin: called at each step of a drag and drop.
public delegate void EZDragDropDelegate(EZDragDropParams parms);
