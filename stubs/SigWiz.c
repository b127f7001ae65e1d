/*
 * Stand-in for SigWiz.dll, the signing device's signing wizard, built with gcc as libSigWiz.so so that
 * DllImport("SigWiz.dll") finds it. Each setSign* call records one field (page, kind, rectangle);
 * isSigWizInialized answers whether any is recorded and abortSigWizSession clears them.
 * vpsGetSignWizToFile and vpsGetSignWizToFileV report the recorded fields, one line each,
 *     <page> <kind> <x1> <y1> <x2> <y2>
 * under a first line "# <function> <in file> <out file>", in the text file <out file>.sigwiz.txt and on
 * standard error (each line there prefixed "SigWiz: "), and fill the message buffer with a summary.
 * The kinds: Sign (setSign), Mandatory, Optional, Initials, Image, Text, CheckBox, FingerPrint.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

struct field {
    int page, x1, y1, x2, y2;
    const char *kind;
};

static struct field *fields;
static int count, capacity;

static int record(const char *kind, int page, int x1, int y1, int x2, int y2)
{
    if (count == capacity) {
        capacity = capacity ? capacity * 2 : 16;
        fields = realloc(fields, capacity * sizeof *fields);
    }
    fields[count].page = page;
    fields[count].kind = kind;
    fields[count].x1 = x1;
    fields[count].y1 = y1;
    fields[count].x2 = x2;
    fields[count].y2 = y2;
    count++;
    return 1;
}

int setSign(int page, int x1, int y1, int x2, int y2) { return record("Sign", page, x1, y1, x2, y2); }
int setSignMan(int page, int x1, int y1, int x2, int y2) { return record("Mandatory", page, x1, y1, x2, y2); }
int setSignOpt(int page, int x1, int y1, int x2, int y2) { return record("Optional", page, x1, y1, x2, y2); }
int setSignInitials(int page, int x1, int y1, int x2, int y2) { return record("Initials", page, x1, y1, x2, y2); }
int setSignImge(int page, int x1, int y1, int x2, int y2) { return record("Image", page, x1, y1, x2, y2); }
int setSignTxt(int page, int x1, int y1, int x2, int y2) { return record("Text", page, x1, y1, x2, y2); }
int setSignChkBox(int page, int x1, int y1, int x2, int y2) { return record("CheckBox", page, x1, y1, x2, y2); }
int setSignFngrPrnt(int page, int x1, int y1, int x2, int y2) { return record("FingerPrint", page, x1, y1, x2, y2); }

int isSigWizInialized(void)
{
    return count > 0;
}

void abortSigWizSession(void)
{
    count = 0;
}

/* Writes the report; returns 1 when the report file was written, else 0. */
static int report(const char *function, const char *in, const char *out, char *msg, int msg_len)
{
    char path[4096];
    FILE *f;
    int i;

    snprintf(path, sizeof path, "%s.sigwiz.txt", out);
    f = fopen(path, "w");
    if (f)
        fprintf(f, "# %s %s %s\n", function, in, out);
    fprintf(stderr, "SigWiz: # %s %s %s\n", function, in, out);
    for (i = 0; i < count; i++) {
        if (f)
            fprintf(f, "%d %s %d %d %d %d\n", fields[i].page, fields[i].kind, fields[i].x1, fields[i].y1, fields[i].x2, fields[i].y2);
        fprintf(stderr, "SigWiz: %d %s %d %d %d %d\n", fields[i].page, fields[i].kind, fields[i].x1, fields[i].y1, fields[i].x2, fields[i].y2);
    }
    if (msg && msg_len > 0)
        snprintf(msg, (size_t)msg_len, f ? "%d signature fields written to %s" : "%d signature fields, %s not written",
                 count, path);
    if (!f)
        return 0;
    fclose(f);
    return 1;
}

int vpsGetSignWizToFile(char *in, char *out, char *msg, int msg_len)
{
    return report("vpsGetSignWizToFile", in, out, msg, msg_len);
}

int vpsGetSignWizToFileV(char *in, char *out, char *msg, int msg_len)
{
    return report("vpsGetSignWizToFileV", in, out, msg, msg_len);
}
