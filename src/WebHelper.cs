/*
 * Two static helpers return a URL's whole response body as text. One uses HttpWebRequest with an
 * explicit GET and the other uses WebClient.OpenRead. Both decode with StreamReader's default
 * encoding handling and let network exceptions reach the caller.
 */
using System.IO;
using System.Net;

public sealed class WebHelper
{
    public WebHelper()
    {
    }

    public static string GetResponseText(string url)
    {
        HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
        request.Method = "GET";
        // GetResponse throws WebException for HTTP error statuses, so only a successful response
        // reaches the reader.
        HttpWebResponse response = (HttpWebResponse) request.GetResponse();
        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
        {
            string str = reader.ReadToEnd();
            response.Close();
            return str;
        }
    }

    public static string ReadRemoteText(string url)
    {
        using (WebClient client = new WebClient())
        {
            using (Stream stream = client.OpenRead(url))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
