/*
 * Supplies the dialogs used for an AIP gate, holding the gate's MAC and the two repositories given
 * at construction. Only the channel selector is filtered, down to channels whose generating MAC
 * matches the gate's.
 */
using AoComponents.Model;
using AoComponents.Views;

namespace AoComponents.Services.Gate
{
  public class AipGateDialogProvider : IAipServerDialogProvider
  {
    /// <summary>
    /// Compared with string Equals, which is case-sensitive and ordinal, so it must match the
    /// channels' stored MAC text exactly.
    /// </summary>
    private readonly string _aipGateMac;
    private readonly IRepositorioDispositivos _repoDispositivos;
    private readonly IRepositorioCanales _repoCanales;

    public AipGateDialogProvider(string aipGateMac, IRepositorioDispositivos repositorioDispositivos, IRepositorioCanales repositorioCanales)
    {
      _aipGateMac = aipGateMac;
      _repoDispositivos = repositorioDispositivos;
      _repoCanales = repositorioCanales;
    }

    /// <summary>
    /// Each call returns a new editor, built without either repository.
    /// </summary>
    public IEditorDispositivosDestinoView EditorDispositivosDestino() => new EditorDispositivosDestino();

    public ISelectorCanalesView SelectorCanales()
    {
      return new SelectorCanalesDialog(_repoCanales)
      {
        // Al ser un aip gate solo devolvemos los canales que el dispositvo aip genera.
        FiltroCanales = canal => canal.MacGeneradora.Equals(_aipGateMac)
      };
    }

    public ISelectorDispositivosView SelectorDispositivos() => new SelectorDispositivosDialog(_repoDispositivos);
  }
}
