// Tests of several parts point process-wide settings (PELDEREL_CONFIGDB, XDG_CONFIG_HOME) at files
// of their own for their duration, so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
