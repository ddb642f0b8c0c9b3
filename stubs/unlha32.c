/*
 * Stand-in for Unlha32.dll: Unlha(hwnd, command, output, size) carries out the command
 * x "<archive>" "<outdir>\" * and extracts every member of the archive into the output folder.
 * Paths may come with Windows backslashes. The LZH decoding is Debian's liblhasa.
 * Returns 0 when every member was extracted.
 */
#include <stdio.h>
#include <string.h>
#include <lhasa.h>

#define WORD_MAX 4096

/* Splits the command into words; "..." is one word, and \ becomes /. */
static int split(const char *cmd, char words[][WORD_MAX], int max)
{
    int n = 0;

    while (*cmd != '\0' && n < max) {
        int len = 0, quoted = 0;

        while (*cmd == ' ')
            cmd++;
        if (*cmd == '\0')
            break;
        for (; *cmd != '\0' && (quoted || *cmd != ' '); cmd++) {
            if (*cmd == '"')
                quoted = !quoted;
            else if (len < WORD_MAX - 1)
                words[n][len++] = *cmd == '\\' ? '/' : *cmd;
        }
        words[n++][len] = '\0';
    }
    return n;
}

int Unlha(void *hwnd, const char *command, char *output, unsigned int size)
{
    char words[4][WORD_MAX], path[2 * WORD_MAX];
    LHAInputStream *stream;
    LHAReader *reader;
    LHAFileHeader *header;
    int ret = 0;

    if (split(command, words, 4) < 3 || strcmp(words[0], "x") != 0)
        return 1;
    stream = lha_input_stream_from(words[1]);
    if (stream == NULL)
        return 2;
    reader = lha_reader_new(stream);
    while ((header = lha_reader_next_file(reader)) != NULL) {
        if (header->filename == NULL)
            continue;
        snprintf(path, sizeof path, "%s/%s", words[2], header->filename);
        if (!lha_reader_extract(reader, path, NULL, NULL))
            ret = 3;
    }
    lha_reader_free(reader);
    lha_input_stream_free(stream);
    return ret;
}
