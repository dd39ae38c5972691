/*
 * Turns SGF game-record text into a tree of SgfNode objects. readSgfFile loads the text with
 * whitespace removed outside bracketed values. createTree matches parentheses to build one node
 * per game tree and calls parseNode as each one closes. parseNode keeps the node's own text up to
 * its first child and cuts it at ';', '(' and ')' into SgfActions spans, which parseActions splits
 * into named properties with their values. Brackets are tracked throughout, so parentheses,
 * semicolons and spaces inside a value stay as text.
 */
namespace Weiqi.Sgf
{
    using System;
    using System.IO;
    using System.Text;

    public class SgfParse
    {
        /// <summary>
        /// Reads characters until the reader throws, as BinaryReader does at the end of the stream,
        /// and returns what was collected; the exception is swallowed, so the text read so far is
        /// still returned.
        /// </summary>
        public static string readSgfFile(BinaryReader reader)
        {
            StringBuilder builder = new StringBuilder("");
            try
            {
                bool inValue = false;
                while (true)
                {
                    char ch = reader.ReadChar();
                    if (ch < '\0')
                    {
                        break;
                    }
                    if (ch == '[')
                    {
                        inValue = true;
                    }
                    else if (ch == ']')
                    {
                        inValue = false;
                    }
                    // Whitespace and control characters are dropped only outside brackets; the
                    // brackets themselves are kept, and values such as comments keep their
                    // spacing.
                    if (!inValue && (char.IsControl(ch) || char.IsWhiteSpace(ch)))
                    {
                        continue;
                    }
                    builder.Append(ch);
                }
            }
            catch (Exception)
            {
            }
            return builder.ToString();
        }

        /// <summary>
        /// The first '(' outside a value opens the root; each later one opens a child of the
        /// current node and descends into it. Example: "(;A[1](;B[2])(;C[3]))" yields a root with
        /// two children.
        /// </summary>
        public static SgfNode createTree(string sgfQipu)
        {
            SgfNode root = new SgfNode();
            bool inValue = false;
            char ch;
            bool rootOpened = false;
            SgfNode currentNode = root;
            for (int i = 0; i < sgfQipu.Length; i++)
            {
                ch = sgfQipu[i];
                if (ch == '(')
                {
                    if (!inValue)
                    {
                        if (!rootOpened)
                        {
                            rootOpened = true;
                            root.startPosition = i;
                        }
                        else
                        {
                            SgfNode child = new SgfNode();
                            child.startPosition = i;
                            child.setParent(currentNode);
                            currentNode.addChild(child);
                            currentNode = child;
                        }
                    }
                }
                else if (ch == ')')
                {
                    if (!inValue)
                    {
                        // A node is parsed when its ')' is reached, by which point its whole span,
                        // children included, is known; hasParsed stops a second parse.
                        currentNode.endPosition = i;
                        if (!currentNode.hasParsed)
                        {
                            parseNode(currentNode, sgfQipu);
                            currentNode.hasParsed = true;
                        }
                        // The root is never left, so any '(' after the root closes adds further
                        // children to it.
                        if (currentNode != root)
                        {
                            currentNode = currentNode.getParent();
                        }
                    }
                }
                else if (ch == '[')
                {
                    inValue = true;
                }
                else if (ch == ']')
                {
                    inValue = false;
                }
            }
            return root;
        }

        /// <summary>
        /// Takes the node's own text from its first ';' up to and including its first '(' (or its
        /// closing ')' when it has no children), stores it as content, and splits that into
        /// actions.
        /// </summary>
        public static void parseNode(SgfNode node, string sgfQipu)
        {
            bool inValue = false;
            int startPosition = 0;
            int contentStart = -1;
            int contentEnd = -1;
            for (int i = node.startPosition + 1; i <= node.endPosition; i++)
            {
                char ch = sgfQipu[i];
                if (ch == '[')
                {
                    inValue = true;
                }
                else if (ch == ']')
                {
                    inValue = false;
                }
                if (!inValue)
                {
                    if ((ch == ';') && (contentStart == -1))
                    {
                        contentStart = i;
                    }
                    else if ((ch == '(') && (contentEnd == -1))
                    {
                        contentEnd = i;
                    }
                    if ((contentStart != -1) && (contentEnd != -1))
                    {
                        break;
                    }
                }
            }
            // Without a ';', the text starts just after the node's '('.
            if (contentStart == -1)
            {
                contentStart = node.startPosition + 1;
            }
            if (contentEnd == -1)
            {
                contentEnd = node.endPosition;
            }
            // Example: for "(;B[pd];W[dp](;B[qq]))" the content is ";B[pd];W[dp](".
            node.content = sgfQipu.Substring(contentStart, (contentEnd + 1) - contentStart);
            inValue = false;
            // startPosition here is an index into content. Each ';', '(' or ')' outside a value
            // closes a span running from the previous delimiter through this one, and spans
            // shorter than two characters are skipped. For ";B[pd];W[dp](" this gives 0 to 6 and 6
            // to 12.
            for (int i = 0; i < node.content.Length; i++)
            {
                char ch = node.content[i];
                if (((ch == ';') || (ch == ')')) || (ch == '('))
                {
                    if (!inValue && ((i - startPosition) >= 2))
                    {
                        SgfActions actions = new SgfActions(startPosition, i);
                        parseActions(actions, node.content);
                        node.addActions(actions);
                        startPosition = i;
                    }
                }
                else if (ch == '[')
                {
                    inValue = true;
                }
                else if (ch == ']')
                {
                    inValue = false;
                }
            }
        }

        /// <summary>
        /// Walks one span of node content and adds a property each time a name is followed by '[',
        /// attaching each non-empty value that follows it.
        /// </summary>
        public static void parseActions(SgfActions actions, string sgfQipu)
        {
            // lastDelimiter holds the last delimiter and lastPosition its position; the text between a
            // ';' or ']' and the next '[' is the property name. A ';' inside a value is part of the
            // value.
            char lastDelimiter = '(';
            int lastPosition = 0;
            SgfAction action = null;
            for (int i = actions.startPosition; i <= actions.endPosition; i++)
            {
                char ch = sgfQipu[i];
                if ((ch == ';') && (lastDelimiter != '['))
                {
                    lastDelimiter = ch;
                    lastPosition = i;
                }
                else if (ch == '[')
                {
                    // A name needs at least one character, and a '[' right after a ']' starts no
                    // new property, so "AB[aa][bb]" becomes one property AB with two values.
                    if (i - lastPosition > 1)
                    {
                        if ((lastDelimiter == ';') || (lastDelimiter == ']'))
                        {
                            action = actions.addAction();
                            action.setFlag(sgfQipu.Substring(lastPosition + 1, i - lastPosition - 1));
                        }
                    }
                    lastDelimiter = ch;
                    lastPosition = i;
                }
                else if (ch == ']')
                {
                    // Empty values "[]" are skipped, and values before any name are dropped
                    // because action is still null.
                    if ((i - lastPosition) > 1)
                    {
                        if ((lastDelimiter == '[') && (action != null))
                        {
                            action.add(new SgfSubAction(sgfQipu.Substring(lastPosition + 1, i - lastPosition - 1)));
                        }
                    }
                    lastDelimiter = ch;
                    lastPosition = i;
                }
            }
        }
    }
}
