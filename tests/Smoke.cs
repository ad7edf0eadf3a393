using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Smoke
{
	[Fact]
	public void Runs() { Assert.Equal(2, Mathf.Max(1, 2)); }
}
