/// <summary>
/// Kinds of wind, with straight as the default value.
/// </summary>
public enum WindType {
	straight, bended, up, down
}
