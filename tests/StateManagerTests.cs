using System;
using Xunit;


public class StateManagerTests
{
	[Fact]
	public void PushPopAndSetKeepTheStackAsTheGameUsesIt()
	{
		StateManager manager = new StateManager();
		IGameState first = new Loading();
		IGameState second = new Loading();
		manager.PushState(first);
		manager.PushState(second);
		Assert.Same(second, manager.GetCurrentState());
		Assert.Equal(2, manager.GetStateStack().Count);

		Assert.Same(first, manager.PopState());
		Assert.Single(manager.GetStateStack());

		manager.PushState(second);
		manager.SetState(second);
		Assert.Single(manager.GetStateStack());
		Assert.Same(second, manager.GetCurrentState());

		// Popping the last entry leaves nothing to peek at.
		Assert.Throws<InvalidOperationException>(() => { manager.PopState(); });
	}
}
