/*
 * Builds strings for localization keys and labels, either by appending a number to a prefix or by
 * composite formatting with up to three string arguments.
 */
using UnityEngine;
using System.Text;

public class LocalizationBuilder : MonoBehaviour {

    /// <summary>
    /// Each call replaces this with a new builder, so no text carries over between calls.
    /// </summary>
    StringBuilder sb;

	void Awake() {

        GameData.Instance._localizationBuilder = this;

	}

    /// <summary>
    /// For example, ("MAP_TITLE_TYPE_", 2) returns "MAP_TITLE_TYPE_2".
    /// </summary>
    public string SentenceBuild(string text, int order) {

        sb = new StringBuilder();

        sb.Append(text);
        sb.Append(order);

        return sb.ToString();
    }

    public string SentenceBuild(string text, float price) {

        sb = new StringBuilder();

        sb.Append(text);
        sb.Append(price);

        return sb.ToString();
    }

    public string SentenceBuild(string text) {

        sb = new StringBuilder();

        sb.Append(text);

        return sb.ToString();
    }

    public string SentenceBuild(string text, string par_1) {

        sb = new StringBuilder();

        // text supplies {0}-style placeholders; a placeholder beyond the given arguments makes
        // AppendFormat throw FormatException.
        sb.AppendFormat(text, par_1);
        

        return sb.ToString();
    }

    public string SentenceBuild(string text, string par_1, string par_2) {

        sb = new StringBuilder();

        sb.AppendFormat(text, par_1, par_2);


        return sb.ToString();
    }

    public string SentenceBuild(string text, string par_1, string par_2, string par_3) {

        sb = new StringBuilder();

        sb.AppendFormat(text, par_1, par_2, par_3);


        return sb.ToString();
    }

}
