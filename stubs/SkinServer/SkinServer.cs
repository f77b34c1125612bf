// Replacement of the skin server that CustomPlayer.downloadSkin asks (it can't be had here): serves the
// files of skins/ on 127.0.0.1. GET /upload/all/nickname/<file> gives skins/<file>;
// GET /skin.php?username_catalog=nickname&username_file=<file> gives the same file (the real one renders
// a preview; this one serves the skin); anything else is 404.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Web;

public sealed class SkinServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string pasta;

    public SkinServer(int porta, string pasta = null)
    {
        this.pasta = pasta ?? Path.Combine(AppContext.BaseDirectory, "skins");
        listener.Prefixes.Add($"http://127.0.0.1:{porta}/");
        listener.Start();
        Task.Run(Atender);
    }

    public static void Main(string[] args)
    {
        int porta = args.Length > 0 ? int.Parse(args[0]) : 5050;
        using SkinServer servidor = new SkinServer(porta);
        Console.WriteLine($"skin server on http://127.0.0.1:{porta}/ (Ctrl+C ends)");
        Task.Delay(-1).Wait();
    }

    /// <summary>The file a request asks for, or null.</summary>
    string Arquivo(HttpListenerRequest r)
    {
        string nome = null, caminhoUrl = r.Url.AbsolutePath;
        const string prefixo = "/upload/all/nickname/";
        var consulta = HttpUtility.ParseQueryString(r.Url.Query);
        if (caminhoUrl.StartsWith(prefixo)) nome = caminhoUrl.Substring(prefixo.Length);
        else if (caminhoUrl == "/skin.php" && consulta["username_catalog"] == "nickname") nome = consulta["username_file"];
        if (string.IsNullOrEmpty(nome) || nome != Path.GetFileName(nome)) return null;
        string caminho = Path.Combine(pasta, nome);
        return File.Exists(caminho) ? caminho : null;
    }

    async Task Atender()
    {
        while (listener.IsListening)
        {
            HttpListenerContext c;
            try { c = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            string arquivo = Arquivo(c.Request);
            c.Response.StatusCode = arquivo == null ? 404 : 200;
            if (arquivo != null)
            {
                byte[] dados = File.ReadAllBytes(arquivo);
                c.Response.ContentType = "image/png";
                await c.Response.OutputStream.WriteAsync(dados);
            }
            c.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
