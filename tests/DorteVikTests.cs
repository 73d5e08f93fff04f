/*
 * Unit-tests standalone controls and the playlist model by creating them directly, without the hub
 * or shown windows. Each test sets properties in the order the program's dialogs and designers do.
 * It then checks range clamping, address parsing, time composition, radio grouping across
 * containers, fold events and a track's single playlist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using DorteVik;
using Extended;
using Xunit;

namespace DortaLix.Tests
{
    public class DorteVikTests
    {
        [Fact]
        public void AoVolumenControl_KeepsTheValueInRange_AsTheDialogsSetIt()
        {
            var cambios = 0;
            // The order of EditorMensajeDialog's designer: the value comes before the range.
            var volumen = new AoVolumenControl();
            volumen.ValorChanged += (s, e) => cambios++;
            // The value is set before its range and must survive as 55, raising ValorChanged only
            // once.
            volumen.Valor = 55;
            volumen.ValorMaximo = 100;
            volumen.ValorMinimo = 0;
            Assert.Equal(55, volumen.Valor);
            Assert.Equal(1, cambios);

            // A stored setting out of range is clamped.
            volumen.Valor = 140;
            Assert.Equal(100, volumen.Valor);
            volumen.Valor = -5;
            Assert.Equal(0, volumen.Valor);

            // A narrower range pulls the value in.
            volumen.Valor = 80;
            // Lowering the maximum to 60 pulls 80 down to 60. Raising the minimum to 70, above
            // that maximum, lifts both the value and the maximum to 70.
            volumen.ValorMaximo = 60;
            Assert.Equal(60, volumen.Valor);
            volumen.ValorMinimo = 70;
            Assert.Equal(70, volumen.Valor);
            Assert.Equal(70, volumen.ValorMaximo);
        }

        [Fact]
        public void AoTimeSeeker_FollowsThePlayerPositionWithinTheTrackLength()
        {
            // PlayerFrm's designer starts at zero length; SetTextoTiempo then sets both at once.
            var seeker = new AoTimeSeeker { Maximo = TimeSpan.Zero, Valor = TimeSpan.Zero };
            // Value and maximum set together: 70 s within 3 min is kept.
            seeker.ValorConMaximo(TimeSpan.FromSeconds(70), TimeSpan.FromMinutes(3));
            Assert.Equal(TimeSpan.FromSeconds(70), seeker.Valor);

            // 5 min is beyond the 3 min length, so the value clamps to 3 min.
            seeker.Valor = TimeSpan.FromMinutes(5);
            Assert.Equal(TimeSpan.FromMinutes(3), seeker.Valor);

            // A shorter next track clamps the position to its length.
            seeker.ValorConMaximo(TimeSpan.FromMinutes(2), TimeSpan.FromSeconds(90));
            Assert.Equal(TimeSpan.FromSeconds(90), seeker.Valor);
        }

        /// <summary>
        /// Leading zeros are read as decimal, so "010" becomes 10. An octet over 255, a count other
        /// than four, an empty part, letters or empty text each give a null address.
        /// </summary>
        [Theory]
        [InlineData("192.168.1.10", "192.168.1.10")]
        [InlineData("010.0.0.1", "10.0.0.1")]
        [InlineData("256.1.1.1", null)]
        [InlineData("1.2.3", null)]
        [InlineData("1.2.3.4.5", null)]
        [InlineData("1..3.4", null)]
        [InlineData("a.b.c.d", null)]
        [InlineData("", null)]
        public void IPAddressControl_TakesAValidAddressAndReportsAnInvalidOne(string texto, string esperada)
        {
            using (var ip = new IPAddressControl { Text = texto })
                Assert.Equal(esperada == null ? null : IPAddress.Parse(esperada), ip.IPAddress);
        }

        [Fact]
        public void IPAddressControl_ShowsTheAddressItIsGiven()
        {
            using (var ip = new IPAddressControl())
            {
                ip.IPAddress = IPAddress.Parse("239.255.0.1");
                // Setting an address writes its dotted text; setting null clears the text.
                Assert.Equal("239.255.0.1", ip.Text);
                ip.IPAddress = null;
                Assert.Equal("", ip.Text);
            }
        }

        [Fact]
        public void TimePickerEx_HoldsATimeOfDay()
        {
            using (var picker = new TimePickerEx())
            {
                var cambios = 0;
                picker.ValueChanged += (s, e) => cambios++;
                picker.Value = new TimeSpan(8, 30, 0);
                // Changing only the seconds keeps the hours and minutes.
                picker.Segundo = 15;
                Assert.Equal(new TimeSpan(8, 30, 15), picker.Value);
                Assert.Equal(8, picker.Hora);

                // 86399 s past midnight is 23:59:59, the last second of the day. GetDateTime gives
                // back today's date with that time.
                picker.SetDateTime(DateTime.Today.AddSeconds(86399));
                Assert.Equal(new TimeSpan(23, 59, 59), picker.Value);
                Assert.Equal(DateTime.Today.AddSeconds(86399), picker.GetDateTime());
                // There were three changes (time, seconds, date-time), so at least three
                // ValueChanged events.
                Assert.True(cambios >= 3);
            }
        }

        [Fact]
        public void RadioButtonGroupProvider_GroupsRadiosInDifferentContainers()
        {
            // EdicionEventoDialog's audio source: nothing, a file or an emitter, each in its own box.
            var proveedor = new RadioButtonGroupProvider();
            var nada = new RadioButton { Checked = true };
            var archivo = new RadioButton();
            var emisor = new RadioButton();
            var otroGrupo = new RadioButton { Checked = true };
            // Each radio sits in its own panel, so WinForms' usual per-container grouping cannot
            // explain the unchecking; only the group names link them.
            foreach (var radio in new[] { nada, archivo, emisor, otroGrupo })
                new Panel().Controls.Add(radio);
            proveedor.SetOptionGroupName(nada, "audio");
            proveedor.SetOptionGroupName(archivo, "audio");
            proveedor.SetOptionGroupName(emisor, "audio");
            proveedor.SetOptionGroupName(otroGrupo, "otro");

            archivo.Checked = true;
            Assert.False(nada.Checked);
            emisor.Checked = true;
            Assert.False(archivo.Checked);
            // A radio in another group keeps its check.
            Assert.True(otroGrupo.Checked);
        }

        [Fact]
        public void ActionContainer_FoldsToItsHeaderAndUnfoldsToItsContents()
        {
            var contenedor = new ActionContainer { Width = 200, AccionDesplegar = ActionContainerDespliegue.Vertical };
            var lista = new ListView { Height = 120 };
            contenedor.ControlesContenidos.Add(lista);
            // The unfolded height exceeds the list's 120 by the header.
            var desplegado = contenedor.Height;
            Assert.True(desplegado > 120);

            var eventos = new List<string>();
            var cancelar = false;
            contenedor.Colapsando += (s, e) => eventos.Add("colapsando");
            contenedor.Desplegando += (s, e) => { eventos.Add("desplegando"); e.Cancel = cancelar; };
            contenedor.DesplegadoCambio += (s, e) => eventos.Add("cambio");

            contenedor.Desplegado = false;
            // Folded, only the header remains: unfolded height minus 120.
            Assert.Equal(desplegado - 120, contenedor.Height);

            cancelar = true;
            contenedor.Desplegado = true;
            // Cancelling in Desplegando leaves the container folded, and no change event is
            // raised.
            Assert.False(contenedor.Desplegado);

            // PlayerFrm grows the list while it unfolds.
            cancelar = false;
            // The second handler grows the list to 200, so unfolding gives the header plus 200,
            // which is the first height plus 80.
            contenedor.Desplegando += (s, e) => lista.Height = 200;
            contenedor.Desplegado = true;
            Assert.Equal(desplegado + 80, contenedor.Height);
            // The cancelled attempt still raised Desplegando; the last unfold raised it once per
            // handler, then a single change.
            Assert.Equal(new[] { "colapsando", "cambio", "desplegando", "desplegando", "cambio" }, eventos);
        }

        [Fact]
        public void AudioListTrack_BelongsToOnePlaylistAtATime()
        {
            var primera = new AudioListPlaylist("primera");
            var segunda = new AudioListPlaylist("segunda");
            var pista = new AudioListTrack(Guid.NewGuid().ToString(), "Uno", "/musica/uno.mp3");
            var cambiadas = new List<string>();
            pista.PropertyChanged += (s, e) => cambiadas.Add(e.PropertyName);

            primera.Tracks.Add(pista);
            Assert.Same(primera, pista.Playlist);
            Assert.Same(pista, primera.Tracks.FindByName(pista.Name));

            // Adding the track to a second playlist removes it from the first.
            segunda.Tracks.Add(pista);
            Assert.Empty(primera.Tracks);
            Assert.Same(segunda, pista.Playlist);

            pista.Text = "Uno (directo)";
            // PropertyChanged reports Playlist once per move, then Text; the rename leaves Source
            // unchanged.
            Assert.Equal(new[] { "Playlist", "Playlist", "Text" }, cambiadas);
            Assert.Equal("/musica/uno.mp3", pista.Source);
        }
    }
}
