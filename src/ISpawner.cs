/// <summary>
/// A place to spawn in: a point, a circle or a rectangle.
/// </summary>
public interface ISpawner {
}
