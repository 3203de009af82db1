/*
 * Names every wrapper file of this project uses without its own using directive: the late-binding
 * base in .Support and the recorder's op-code namespace as OpCodes.
 */
global using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Support;
global using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
