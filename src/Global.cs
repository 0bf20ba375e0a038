/// <summary>
/// Addresses shared across scenes.
/// </summary>
public static class Global {

    public static class Facebook {
        /// <summary>
        /// The picture shown with a share.
        /// </summary>
        public const string Image = "http://games.example/share.png";
    }
}
