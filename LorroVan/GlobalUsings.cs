// The controllers write Global.SWS.Settings for the settings singleton in namespace QuareLia.Global;
// a using of QuareLia does not bring that namespace in by its short name, so it is aliased here for
// every file of the assembly.
global using Global = QuareLia.Global;
