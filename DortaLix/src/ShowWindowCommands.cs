namespace DortaLix
{
   /// <summary>
   /// The values match the Win32 ShowWindow command constants.
   /// </summary>
   public enum ShowWindowCommands
   {
      Hide = 0,
      Normal = 1,
      ShowMinimized = 2,
      /// <summary>
      /// Maximize the minimized window
      /// </summary>
      Maximize = 3,
      /// <summary>
      /// This name shares value 3 with Maximize, so the two compare equal.
      /// </summary>
      ShowMaximized = 3,
      ShowNoActivate = 4,
      Show = 5,
      Minimize = 6,
      ShowMinNoActive = 7,
      ShowNA = 8,
      /// <summary>
      /// If window has been minimized or maximized, it will be made normal (unlike Maximize)
      /// </summary>
      Restore = 9,
      ShowDefault = 10,
      ForceMinimize = 11
   }
}
