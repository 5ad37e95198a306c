// Stand-in for the EZ GUI plugin: called with every pointer event a control receives.
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
