using System;

// цитата диалога
[Serializable]
public class Speech
{
}
