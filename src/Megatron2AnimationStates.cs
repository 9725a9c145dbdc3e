/// <summary>
/// The robot's animation states that other scripts check; Kick is the one they act on.
/// </summary>
public enum Megatron2AnimationStates {

	Idle,
	Kick
}
