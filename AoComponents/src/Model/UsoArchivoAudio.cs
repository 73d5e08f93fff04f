using System;

namespace AoComponents.Model
{
    [Flags]
    public enum UsoArchivoAudio
    {
        Nada = 0,
        MusicaFondo = 1,
        Mensajes = 2,
        Eventos = 4,
        Todo = 7
    }
}
