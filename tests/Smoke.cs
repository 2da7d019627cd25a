using Xunit;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
public class Smoke { [Fact] public void Boots() { Program.Boot(false); UnityEngine.Engine.Run(1); } }
