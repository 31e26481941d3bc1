/*
 * Holds the question currently posted and its choices. Each choice's list of strings is joined by
 * underscores into one string, so ["a","b"] becomes "a_b", and each call replaces the previous
 * choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class VNQuestionCache {

    public Dictionary<string, object> convertedChoices;
    public VNItem currentQuestion;

    public void questionOptions(Dictionary<string, List<string>> options) {

        var convertedDict = new Dictionary<string, object>();

        foreach (var option in options) {
            var gotoChunk = string.Join("_", option.Value.ToArray());
            convertedDict.Add(option.Key, gotoChunk);
        }

        convertedChoices = convertedDict;
    }

    public void questionPosted(VNItem item) {
        currentQuestion = item;
    }

}
