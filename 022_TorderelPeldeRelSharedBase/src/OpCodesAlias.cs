/*
 * The recorder op-code modules of the shared layer, named OpCodes.<Module> by this assembly's classes.
 */
global using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
