// Stand-in for the studio's more-games server (www.moregames.example): serves the files under a folder by
// the request's path on a loopback port, and answers a request sent to it as an HTTP proxy (an absolute
// URL) the same way, so that HttpClient.DefaultProxy pointed at url sends the scripts' requests here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class more_games_server : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly string folder;
    public readonly string url;

    public more_games_server(string folder)
    {
        this.folder = folder;
        listener.Start();
        url = "http://" + listener.LocalEndpoint + "/";
        Task.Run(serve);
    }

    // Ends when Dispose stops the listener and the wait for the next client fails.
    async Task serve()
    {
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => answer(client));
        }
    }

    void answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream);
            string target = reader.ReadLine().Split(' ')[1];
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            Uri absolute;
            string path = Uri.TryCreate(target, UriKind.Absolute, out absolute) ? absolute.AbsolutePath : target;
            string file = Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/'));
            bool found = File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
            byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }

    public void Dispose()
    {
        listener.Stop();
    }
}
