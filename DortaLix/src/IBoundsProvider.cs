using System.Drawing;


namespace DortaLix
{
   /// <summary>
   /// Interfaz que otorga al un objeto la capacidad de localizar cualquier
   /// cosa contenida en él. 
   /// </summary>
   public interface IBoundsProvider
   {
      /// <summary>
      /// Rectangle is a struct, so callers get a copy of the provider's rectangle.
      /// </summary>
      Rectangle GetClearClientRectangle();
   }
}
