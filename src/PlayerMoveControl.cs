   /// <summary>
   /// Horizontal move command; Stop is 0 and is the default value.
   /// </summary>
   public enum PlayerMoveControl
   {
    Stop,
    Right,
    Left,
   }
