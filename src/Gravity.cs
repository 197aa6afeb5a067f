/// <summary>
/// The way pieces fall on the board. Enemies cast a random 0..3 to it, so the values stay 0 to 3
/// in this order.
/// </summary>
public enum Gravity
{
	DOWN,
	UP,
	LEFT,
	RIGHT
};
