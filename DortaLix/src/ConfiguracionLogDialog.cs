using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AoComponents.UI.Legacy;
using DorteVik;
using System.IO;
using ZenteTo;
using AoComponents.Logging;
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;
using AoComponents;

namespace DortaLix
{
	/// <summary>
	/// Maneja la Configuración del Log
	/// </summary>
	public class ConfiguracionLogDialog : Form, ICulturizable
  {
    /// <summary>
    /// El botón de limpiar datos del log
    /// </summary>
    private Button _btLimpiarDatos;
    /// <summary>
    /// El botón de cancelar
    /// </summary>
    private Button _btCancelar;
    /// <summary>
    /// El worker que realiza el cálculo del espacio del log
    /// </summary>
    private BackgroundWorker _workerCalculo;
    /// <summary>
    /// El worker que esta borrando datos del log
    /// </summary>
    private BackgroundWorker _workerBorrado;
    /// <summary>
    /// El botón exportar
    /// </summary>
    private Button _btExportar;
    /// <summary>
    /// El worker que está guardando el XML
    /// </summary>
    private BackgroundWorker _workerGuardado;
    /// <summary>
    /// El botón de importar el XML
    /// </summary>
    private Button _btImportar;
    /// <summary>
    /// El worker que va a importar el XML
    /// </summary>
    private BackgroundWorker _workerImportar;
    /// <summary>
    /// Los componentes del formulario
    /// </summary>
    private Container components;

    /// <summary>
    /// Resultado del cálculo de un archivo
    /// </summary>
    private class ResultadoCalculo
    {
      /// <summary>
      /// El nombre del archivo
      /// </summary>
      public string Archivo;
      /// <summary>
      /// El tamaño del archivo
      /// </summary>
      public int    Size;
    }

    /// <summary>
    /// Resultados del cálculo (datos guardados)
    /// </summary>
    private List<ResultadoCalculo> _archivosCalculados;

    /// <summary>
    /// ¿Estoy trabajando en un worker?
    /// </summary>
    private bool _workerTrabajando;

    /// <summary>
    /// El número de intentos que como máximo se dan a un archivo
    /// </summary>
    private static int MAX_INTENTOS_ARCHIVO = 3;

    /// <summary>
    /// ¿Ha ejecutado el borrado de datos?
    /// </summary>
    private bool _borradoEjecutado;

    /// <summary>
    /// Si se importó XML, invalida los datos del logger
    /// </summary>
    private bool _importadoEjecutado;

		/// <summary>
		/// Inicializa una nueva instancia de la clase <see cref="ConfiguracionLogDialog"/>.
		/// </summary>
		public ConfiguracionLogDialog() : base()
    {
			InitializeComponent();

      _workerBorrado.DoWork += _workerBorrado_DoWork;
      _workerBorrado.RunWorkerCompleted += _workerBorrado_RunWorkerCompleted;

      _workerCalculo.DoWork += _workerCalculo_DoWork;
      _workerCalculo.RunWorkerCompleted += _workerCalculo_RunWorkerCompleted;

      _workerGuardado.DoWork += _workerGuardado_DoWork;
      _workerGuardado.RunWorkerCompleted += _workerGuardado_RunWorkerCompleted;

      _workerImportar.DoWork += _workerImportar_DoWork;
      _workerImportar.RunWorkerCompleted += _workerImportar_RunWorkerCompleted;
      // ReportProgress throws unless WorkerReportsProgress is true.
      _workerImportar.WorkerReportsProgress = true;
      _workerImportar.ProgressChanged += _workerImportar_ProgressChanged;

      _btCancelar.Click += _btCancelar_Click;
      _btLimpiarDatos.Click += _btLimpiarDatos_Click;
      _btExportar.Click += _btExportar_Click;
      _btImportar.Click += _btImportar_Click;

      _workerTrabajando = false;
      _borradoEjecutado = false;
      _importadoEjecutado = false;

			CargarIdiomaActual();
    }

    /// <summary>
    /// Libera los recursos del formulario
    /// </summary>
    /// <param name="disposing">¿Se liberan también los recursos administrados?</param>
    protected override void Dispose(bool disposing)
    {
      // components is never assigned in InitializeComponent, so it may be null here.
      if (disposing && components != null)
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Crea los controles del formulario
    /// </summary>
    private void InitializeComponent()
    {
      _btLimpiarDatos = new Button();
      _btCancelar     = new Button();
      _workerCalculo  = new BackgroundWorker();
      _workerBorrado  = new BackgroundWorker();
      _btExportar     = new Button();
      _workerGuardado = new BackgroundWorker();
      _btImportar     = new Button();
      _workerImportar = new BackgroundWorker();
      SuspendLayout();
      // 
      // _btLimpiarDatos
      // 
      _btLimpiarDatos.AutoSize = true;
      _btLimpiarDatos.Location = new Point(12, 70);
      _btLimpiarDatos.Name = "_btLimpiarDatos";
      _btLimpiarDatos.Size = new Size(170, 23);
      _btLimpiarDatos.TabIndex = 1;
      _btLimpiarDatos.Text = "_LIMPIAR_DATOS_DEL_LOG_";
      _btLimpiarDatos.UseVisualStyleBackColor = true;
      // 
      // _btCancelar
      // 
      _btCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      _btCancelar.DialogResult = DialogResult.Cancel;
      _btCancelar.Location = new Point(113, 103);
      _btCancelar.Name = "_btCancelar";
      _btCancelar.Size = new Size(75, 23);
      _btCancelar.TabIndex = 2;
      _btCancelar.Text = "_CANCELAR_";
      _btCancelar.UseVisualStyleBackColor = true;
      // 
      // _btExportar
      // 
      _btExportar.AutoSize = true;
      _btExportar.Location = new Point(12, 12);
      _btExportar.Name = "_btExportar";
      _btExportar.Size = new Size(170, 23);
      _btExportar.TabIndex = 4;
      _btExportar.Text = "_GUARDAR_XML_DEL_LOG_";
      _btExportar.UseVisualStyleBackColor = true;
      // 
      // _btImportar
      // 
      _btImportar.AutoSize = true;
      _btImportar.Location = new Point(12, 41);
      _btImportar.Name = "_btImportar";
      _btImportar.Size = new Size(170, 23);
      _btImportar.TabIndex = 5;
      _btImportar.Text = "_IMPORTAR_XML_DEL_LOG_";
      _btImportar.UseVisualStyleBackColor = true;
      // 
      // ConfiguracionLogDialog
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = _btCancelar;
      ClientSize = new Size(200, 138);
      Controls.Add(_btImportar);
      Controls.Add(_btExportar);
      Controls.Add(_btCancelar);
      Controls.Add(_btLimpiarDatos);
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ConfiguracionLogLannetor";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = "ConfiguracionLogLannetor";
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Muestra el formulario una vez que se ha cargado
    /// </summary>
    /// <param name="e">Los argumentos del evento</param>
    protected override void OnLoad(EventArgs e)
    {
      // The size calculation starts as soon as the form loads. All buttons stay disabled until it
      // completes.
      CalcularArchivosLog();
    }

    /// <summary>
    /// Evita que se cierre el formulario si estoy trabajando
    /// </summary>
    /// <param name="e">Los argumentos del cierre del formulario</param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Blocks closing while a worker runs, including closing by Escape or the window box, since
      // Cancelar is the CancelButton.
      e.Cancel = _workerTrabajando;

      base.OnFormClosing(e);
    }

    /// <summary>
    /// Calcula los archivos de log que hay actualmente
    /// </summary>
    private void CalcularArchivosLog()
    {
      var rm = new AppResourceManager();
      _btLimpiarDatos.Text = rm.GetString("ConfiguracionLogLannetor._btLimpiarDatos.calculando.text");

      OnInicioWorker();

      _workerCalculo.RunWorkerAsync();
    }

    /// <summary>
    /// Borra los archivos del log
    /// </summary>
    private void BorrarArchivosLog()
    {
      var rm    = new AppResourceManager();
      var texto = rm.GetString("ConfiguracionLogLannetor.messagebox.borrararchivos.text");

      if (MessageBox.Show(texto,
                          Text,
                          MessageBoxButtons.OKCancel,
                          MessageBoxIcon.Warning) == DialogResult.OK)
      {
        // The worker gets its own list of paths rather than _archivosCalculados, which is replaced
        // when the next calculation finishes.
        var archivosBorrar = new List<string>();

        foreach (ResultadoCalculo resultado in _archivosCalculados)
        {
          archivosBorrar.Add(resultado.Archivo);
        }

        OnInicioWorker();

        _workerBorrado.RunWorkerAsync(archivosBorrar);
      }
    }

    /// <summary>
    /// Al comenzar a trabajar con un worker
    /// </summary>
    private void OnInicioWorker()
    {
      _btLimpiarDatos.Enabled = false;
      _btExportar.Enabled     = false;
      // Cancelar is also disabled, so the dialog cannot be closed through it mid-operation.
      _btCancelar.Enabled     = false;
      _btImportar.Enabled     = false;

      UseWaitCursor    = true;
      _workerTrabajando = true;

      // Logging stays suspended until OnFinWorker resumes it, so every path that calls this must
      // end in OnFinWorker.
      UserLoggerController.Instancia().SuspenderLogging();
    }

    /// <summary>
    /// Cuando termina de trabajar con un worker
    /// </summary>
    private void OnFinWorker()
    {
      _btLimpiarDatos.Enabled = true;
      _btExportar.Enabled     = true;
      _btCancelar.Enabled     = true;
      _btImportar.Enabled     = true;

      UseWaitCursor     = false;
      _workerTrabajando = false;
      UserLoggerController.Instancia().ReanudarLogging();
    }

    /// <summary>
    /// Calcula el tamaño de los archivos de log
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerCalculo_DoWork(object sender, DoWorkEventArgs e)
    {
      var carpeta    = ZenteToProvider.GetInstance().Directorio;
      var resultados = new List<ResultadoCalculo>();
      var regex      = new Regex(@"log_\d{4}_\d{1,2}_\d{1,2}\.xml");

      var archivos = Directory.GetFiles(carpeta, "*.xml");

      foreach (var archivo in archivos)
      {
        // The pattern is not anchored, so it matches anywhere in the full path returned by
        // GetFiles. Non-matching XML files in the folder are ignored.
        if (false == regex.IsMatch(archivo))
          continue;

        try
        {
          var resultado = new ResultadoCalculo();
          var info      = new FileInfo(archivo);

          // A file whose length cannot be read is silently left out of the total and of the files
          // offered for deletion and export.
          resultado.Size    = (int)info.Length;
          resultado.Archivo = archivo;

          resultados.Add(resultado);
        }
        catch (Exception)
        {

        }
      }

      // The list is handed to the UI thread, where it replaces _archivosCalculados.
      e.Result = resultados;
    }

    /// <summary>
    /// El cálculo del tamaño del log ha terminado
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerCalculo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      var rm         = new AppResourceManager();
      var resultados = e.Error == null ? (List<ResultadoCalculo>)e.Result : new List<ResultadoCalculo>();

      // Deletion and export both work from this list, so they only see files found by the last
      // calculation.
      _archivosCalculados = resultados;

      UserLoggerController.Instancia().ReanudarLogging();

      double total  = 0;
      int    unidad = 0;

      foreach (var resultado in resultados)
      {
        total += resultado.Size;
      }

      // Divides by 1024 until the total is no more than 1024, counting one unit step each time and
      // rounding to two decimals at every step. For example, 1,572,864 bytes becomes 1536 and then
      // 1.5, giving unit 2 ("Mbytes"). Because the test is strictly greater, exactly 1024 bytes is
      // shown as "1024 bytes".
      while (total > 1024)
      {
        total   = Math.Round(total / 1024, 2);
        unidad += 1;
      }

      string nombreUnidad;

      switch (unidad)
      {
        case 0:
          nombreUnidad = "bytes";
          break;
        case 1:
          nombreUnidad = "Kbytes";
          break;
        case 2:
          nombreUnidad = "Mbytes";
          break;
        case 3:
          nombreUnidad = "Gbytes";
          break;
        // Any total that still exceeds 1024 after four divisions is also labelled "Tbytes".
        default:
          nombreUnidad = "Tbytes";
          break;
      }

      var tamano = string.Format("{0} {1}", total, nombreUnidad);

      _btLimpiarDatos.Text = string.Format(rm.GetString("ConfiguracionLogLannetor._btLimpiarDatos.resultado.text"), tamano);

      OnFinWorker();
    }

    /// <summary>
    /// Borra los archivos del log indicados
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerBorrado_DoWork(object sender, DoWorkEventArgs e)
    {
      var archivos = (List<string>)e.Argument;
      var borrados = new List<string>();

      int intentos = MAX_INTENTOS_ARCHIVO;
      int i        = 0;

      // Each failed delete costs one attempt. After MAX_INTENTOS_ARCHIVO failures the file is
      // given up and the counter resets for the next one. Only files actually deleted are reported
      // back.
      while (i < archivos.Count)
      {
        try
        {
          var archivo = archivos[i];

          File.Delete(archivo);
          borrados.Add(archivo);

          i += 1;
        }
        catch (Exception)
        {
          intentos -= 1;

          if (intentos == 0)
          {
            i += 1;
            intentos = MAX_INTENTOS_ARCHIVO;
          }
        }
      }

      e.Result = borrados;
    }

    /// <summary>
    /// El borrado de datos del log ha terminado
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerBorrado_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      UserLoggerController.Instancia().ReanudarLogging();

      var resultados = (List<string>)e.Result;

      // If any file was not deleted, the number deleted differs from the number calculated, and
      // the user is told.
      if (resultados.Count != _archivosCalculados.Count)
      {
                var rm = new AppResourceManager();
                var msg = rm.GetString("CongiguracionLogLannetor.MessageBox.errorBorrado.text");

                MessageBox.Show(msg,
                                Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
      // This is set even after a partial deletion, so closing the dialog still invalidates the
      // logger.
      _borradoEjecutado = true;
      OnFinWorker();
      // Recalculates so that the size shown and _archivosCalculados reflect the files that remain.
      CalcularArchivosLog();
    }

    /// <summary>
    /// Realiza el guardado del XML que se le ha indicado
    /// </summary>
    /// <param name="sender">Quién ha lanzado el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerGuardado_DoWork(object sender, DoWorkEventArgs e)
    {
      var datos = (DatosExportacion)e.Argument;

      StreamWriter stream = null;

      try
      {
        stream = new StreamWriter(datos.ArchivoXML);

        // Writes the declaration and the opening root, then copies each daily file's text as-is.
        // The import strips these wrapper lines again.
        stream.WriteLine(@"<?xml version=""1.0"" encoding=""UTF-8"" ?>");
        stream.WriteLine(@"<sucesos>");

        int intentos = MAX_INTENTOS_ARCHIVO;

        // Each file gets up to MAX_INTENTOS_ARCHIVO failed reads before it is skipped. The counter
        // resets only after a skip, not after a success.
        for (int i = 0; i < datos.Archivos.Count; )
        {
          try
          {
            var reader = new StreamReader(datos.Archivos[i]);
            var linea  = reader.ReadToEnd();

            reader.Close();

            stream.Write(linea);

            i += 1;
          }
          catch (Exception)
          {
            intentos -= 1;

            if (intentos == 0)
            {
              i += 1;
              intentos = MAX_INTENTOS_ARCHIVO;
            }
          }
        }

        // The closing root is written only if no exception escaped the copy loop.
        stream.WriteLine(@"</sucesos>");
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        if (stream != null)
        {
          stream.Close();
        }
      }
    }

    /// <summary>
    /// Ha finalizado el trabajo de guardar en XML
    /// </summary>
    /// <param name="sender">Quién ha lanzado el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _workerGuardado_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Error != null)
      {
        MessageBox.Show(e.Error.Message,
                        Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
      }

      OnFinWorker();
    }

        /// <summary>
        /// Realiza la importación de un archivo XML
        /// </summary>
        /// <param name="sender">Quien provoco la llamada</param>
        /// <param name="e">Los argumentos del evento</param>
        private void _workerImportar_DoWork(object sender, DoWorkEventArgs e)
        {
            int importadas = 0;
            int total = 0;
            int trabajadas = 0;

            var worker = (BackgroundWorker)sender;

            // The filtered lines go to a temporary file that is opened for appending. Both
            // XmlLogReader calls then read from it instead of from the chosen file.
            string tempJustificada = Path.GetTempFileName();

            try
            {
                var archivoImportar = (string)e.Argument;
                var xmlReader = new StreamReader(archivoImportar, Encoding.UTF8);

                var lineasNoVaciasRaices = new StreamWriter(tempJustificada, true, Encoding.UTF8);

                string line = "";

                while (null != (line = xmlReader.ReadLine()))
                {
                    // Quitamos todas las líneas basura
                    // -------------------------------------------
                    if (string.IsNullOrWhiteSpace(line))
                        continue;

                    // This drops both the opening and the closing root tag written by the export,
                    // along with any other line ending in "sucesos>". What remains is the bare
                    // event lines, which the log readers parse.
                    if (line.EndsWith("sucesos>", StringComparison.Ordinal))
                        continue;

                    // This drops the XML declaration the export writes. Only the first declaration
                    // survives the export, because the daily file contents are copied verbatim
                    // between the root tags.
                    if (line.StartsWith("<?xml version"))
                        continue;

                    lineasNoVaciasRaices.WriteLine(line);
                }

                xmlReader.Close();
                lineasNoVaciasRaices.Close();

                try
                {
                    // Importamos los datos
                    // ------------------------------------------
                    var carpeta = ZenteToProvider.GetInstance().Directorio;

                    // Both readers take the same temporary file, which holds finite and point
                    // events mixed together.
                    var sucesosF = XmlLogReader.SucesosFinitos(tempJustificada);
                    var sucesosP = XmlLogReader.SucesosPuntuales(tempJustificada);

                    ILogAppender appender = new XmlAppender(carpeta);

                    var sucesosFLocales = new List<SucesoFinito>();
                    var sucesosPLocales = new List<SucesoPuntual>();

                    var archivos = Directory.GetFiles(carpeta, "*.xml");

                    // Builds the set of events already logged so that imported events can be
                    // matched by UID. A daily file that fails to read is skipped, so its events
                    // count as not yet logged.
                    foreach (var archivo in archivos)
                    {
                        if (false == Regex.IsMatch(archivo, @"log_\d{4}_\d{1,2}_\d{1,2}\.xml"))
                            continue;

                        try
                        {
                            sucesosFLocales.AddRange(XmlLogReader.SucesosFinitos(archivo));
                            sucesosPLocales.AddRange(XmlLogReader.SucesosPuntuales(archivo));
                        }
                        catch (Exception)
                        {

                        }
                    }

                    // Contamos todos los sucesos a importar
                    using (var enumLocalP = sucesosP.GetEnumerator())
                    {
                        while(enumLocalP.MoveNext())
                        {
                            total += 1;
                        }
                    }

                    using (var enumLocalF = sucesosF.GetEnumerator())
                    {
                        while (enumLocalF.MoveNext())
                        {
                            total += 1;
                        }
                    }

                    // Primero importamos los sucesos finitos
                    using (var enumF = sucesosF.GetEnumerator())
                    {
                        while (enumF.MoveNext())
                        {
                            var suceso = enumF.Current;
                            bool yaImportado = false;

                            // Each imported event is compared against every local event, so the
                            // cost grows with the product of the two counts.
                            foreach (var suceL in sucesosFLocales)
                            {
                                if (suceL.UID == suceso.UID)
                                {
                                    yaImportado = true;
                                    break;
                                }
                            }

                            trabajadas += 1;
                            // Uses integer percentages. For example, 3 of 8 events gives 37. total
                            // is at least 1 whenever this loop body runs, so the division never
                            // hits zero.
                            worker.ReportProgress(trabajadas * 100 / total);

                            // Only events whose UID is absent from the local logs are appended.
                            // Duplicates still advance the progress count.
                            if (false == yaImportado)
                            {
                                importadas += 1;

                                appender.AppendLog(suceso);
                            }
                        }
                    }

                    // Ahora mismo importamos todos los sucesos puntuales
                    using (var enumP = sucesosP.GetEnumerator())
                    {
                        while (enumP.MoveNext())
                        {
                            var suceso = enumP.Current;
                            bool yaImportado = false;

                            foreach (var suceL in sucesosPLocales)
                            {
                                if (suceL.UID == suceso.UID)
                                {
                                    yaImportado = true;
                                    break;
                                }
                            }

                            trabajadas += 1;
                            worker.ReportProgress(trabajadas * 100 / total);

                            if (false == yaImportado)
                            {
                                importadas += 1;

                                appender.AppendLog(suceso);
                            }
                        }
                    }

                    // The appender writes in batches; the last, partial batch is written here.
                    appender.Flush();
                }
                catch (Exception)
                {
                    
                }
            }
            catch (Exception)
            {

            }

            // Reports how many events were appended before any exception, so a partial import
            // still returns a count.
            e.Result = importadas;
        }

        /// <summary>
        /// El worker de importar ha acabado
        /// </summary>
        /// <param name="sender">Quien ha producido el evento</param>
        /// <param name="e">Los argumentos del evento</param>
        private void _workerImportar_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var rm = new AppResourceManager();
            // Convert.ToInt32 turns the boxed count back into an int.
            var importadas = Convert.ToInt32(e.Result);

            var cadena = string.Format(rm.GetString("ConfiguracionLogLannetor.MessageBox.entradasImportadas.text"), importadas);

            MessageBox.Show(cadena,
                            Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

            // Marks the logger data for invalidation on close, because new events were written to
            // the daily files.
            _importadoEjecutado = true;
            _btImportar.Text = rm.GetString("ConfiguracionLogLannetor._btImportar.text_estatico");

            OnFinWorker();
            // Refreshes the size and file list, which may now include newly written daily files.
            CalcularArchivosLog();
        }

        /// <summary>
        /// El porcentaje de uso de datos ha cambiado
        /// </summary>
        /// <param name="sender">Quién provocó el evento</param>
        /// <param name="e">Los datos del evento</param>
        private void _workerImportar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var rm = new AppResourceManager();

            // At 0 percent the start text is shown. Otherwise the percentage fills the format
            // string.
            if (0 == e.ProgressPercentage)
            {
                _btImportar.Text = rm.GetString("ConfiguracionLogLannetor._btImportar.text_inicio");
            }
            else
            {
                string txt = rm.GetString("ConfiguracionLogLannetor._btImportar.text_procesando");
                _btImportar.Text = string.Format(txt, e.ProgressPercentage);
            }
        }

    /// <summary>
    /// Al cancelar el formulario
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _btCancelar_Click(object sender, EventArgs e)
    {
            // After a deletion or an import the logger's data no longer matches the files on disk,
            // so it is invalidated before the dialog closes.
            if (true == _borradoEjecutado || true == _importadoEjecutado)
            {
                // Hay que sacer una verisón invalidada del logger
                // En caso de que se haya ejecutado el borrado o se haya importado desde XML
                UserLoggerController.Instancia().Invalidar();
            }

            Close();
    }

    /// <summary>
    /// Al querer borrar los datos del log
    /// </summary>
    /// <param name="sender">De quién proviene el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _btLimpiarDatos_Click(object sender, EventArgs e)
    {
      BorrarArchivosLog();
    }

    /// <summary>
    /// Exportar el Log a XML
    /// </summary>
    /// <param name="sender">Quién ha lanzado el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _btExportar_Click(object sender, EventArgs e)
    {
      var dialogoGuardar = new SaveFileDialog();
      dialogoGuardar.AddExtension = true;
      dialogoGuardar.Filter       = "XML|*.xml";
      
      if (dialogoGuardar.ShowDialog(this) == DialogResult.OK)
      {
        var datos = new DatosExportacion();

        datos.ArchivoXML = dialogoGuardar.FileName;

        // Exports exactly the files from the last calculation, in the order GetFiles returned
        // them.
        foreach (var resultado in _archivosCalculados)
        {
          datos.Archivos.Add(resultado.Archivo);
        }

        _btLimpiarDatos.Enabled = false;
        _btExportar.Enabled     = false;

        OnInicioWorker();

        _workerGuardado.RunWorkerAsync(datos);
      }
    }

    /// <summary>
    /// Datos de la exportación
    /// </summary>
    private class DatosExportacion
    {
      /// <summary>
      /// El archivo XML que se va a crear
      /// </summary>
      public string ArchivoXML;

      /// <summary>
      /// La lista de archivos log que se van a exportar al XML
      /// </summary>
      public List<string> Archivos = new List<string>();
    }

    /// <summary>
    /// Importar los datos del logger de un archivo XML
    /// </summary>
    /// <param name="sender">Quién provocó el evento</param>
    /// <param name="e">Los argumentos del evento</param>
    private void _btImportar_Click(object sender, EventArgs e)
    {
      var dialogoCargar = new OpenFileDialog();

      dialogoCargar.Filter = "XML|*.xml";
      dialogoCargar.Multiselect = false;

      if (DialogResult.OK == dialogoCargar.ShowDialog(this) )
      {
        OnInicioWorker();

        // Runs on the selected path. Multiselect is off, so FileName holds a single file.
        _workerImportar.RunWorkerAsync(dialogoCargar.FileName);
      }
    }

    /// <summary>
    /// Aplica al Dialog la cultura actual
    /// </summary>
    public virtual void CargarIdiomaActual()
    {
      AppResourceManager rm = new AppResourceManager();

      rm.BeginPrefix("ConfiguracionLogLannetor");

      Text                  = rm.GetString("text");
      _btExportar.Text      = rm.GetString("_btExportar.text");
      // Shows the calculating text, because OnLoad starts the size calculation right away.
      _btLimpiarDatos.Text  = rm.GetString("_btLimpiarDatos.calculando.text");
      _btImportar.Text      = rm.GetString("_btImportar.text_estatico");

      rm.EndPrefix();

      rm.BeginPrefix("common");

      _btCancelar.Text      = rm.GetString("cerrar");

      rm.EndPrefix();
		}

    /// <summary>
    /// ¿Ha ejecutado el borrado de datos?
    /// </summary>
    public bool BorradoEjecutado
    {
      get { return _borradoEjecutado; }
    }
	} // Fin clase ConfiguracionLogDialog

} // Fin namespace DortaLix
