/*
 * Stand-in for vpsusb.dll, the signing device's vendor library (configuration, device name,
 * run-hidden-and-wait), built with gcc as libvpsusb.so so that DllImport("vpsusb.dll") finds it.
 * The configuration is a plain ini file: $VPSUSB_CONFIG, else vpsusb.ini beside this library.
 * Its [General] section holds the folders (ImageFolder, OutFolder, TemplFolder, ScrFolder,
 * SwdWorkspace) and DeviceName.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

static void config_path(char *out, size_t size)
{
    const char *env = getenv("VPSUSB_CONFIG");
    Dl_info info;
    char self[4096];

    if (env && *env) {
        snprintf(out, size, "%s", env);
        return;
    }
    if (dladdr((void *)config_path, &info) && info.dli_fname) {
        snprintf(self, sizeof self, "%s", info.dli_fname);
        snprintf(out, size, "%s/vpsusb.ini", dirname(self));
    } else {
        snprintf(out, size, "vpsusb.ini");
    }
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t')
        s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
        *--e = 0;
    return s;
}

/* Reads [section] key from the configuration into out; returns 1 when found. */
static int config_read(const char *section, const char *key, char *out, size_t size)
{
    char path[4096], line[4096], *l, *eq;
    int in_section = 0;
    FILE *f;

    config_path(path, sizeof path);
    f = fopen(path, "r");
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f)) {
        l = trim(line);
        if (*l == '[') {
            l[strcspn(l, "]")] = 0;
            in_section = strcasecmp(trim(l + 1), section) == 0;
        } else if (in_section && (eq = strchr(l, '='))) {
            *eq = 0;
            if (strcasecmp(trim(l), key) == 0) {
                snprintf(out, size, "%s", trim(eq + 1));
                fclose(f);
                return 1;
            }
        }
    }
    fclose(f);
    return 0;
}

int VpsGetConfig(const char *app, const char *key, const char *def, char *buf, int size)
{
    if (size <= 0)
        return 0;
    if (!config_read(app, key, buf, (size_t)size))
        snprintf(buf, (size_t)size, "%s", def ? def : "");
    return (int)strlen(buf);
}

/* Writes [section] key=value, adding the section or key where missing and keeping every other line. */
void VpsSetConfig(const char *section, const char *key, const char *value)
{
    char path[4096], tmp[4200], line[4096], copy[4096], *l, *eq;
    int in_section = 0, done = 0;
    FILE *in, *out;

    config_path(path, sizeof path);
    snprintf(tmp, sizeof tmp, "%s.tmp", path);
    out = fopen(tmp, "w");
    if (!out)
        return;
    in = fopen(path, "r");
    while (in && fgets(line, sizeof line, in)) {
        snprintf(copy, sizeof copy, "%s", line);
        l = trim(copy);
        if (*l == '[') {
            if (in_section && !done) {
                fprintf(out, "%s=%s\n", key, value);
                done = 1;
            }
            l[strcspn(l, "]")] = 0;
            in_section = strcasecmp(trim(l + 1), section) == 0;
        } else if (in_section && !done && (eq = strchr(l, '='))) {
            *eq = 0;
            if (strcasecmp(trim(l), key) == 0) {
                fprintf(out, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        fputs(line, out);
        if (line[strlen(line) - 1] != '\n')
            fputc('\n', out);
    }
    if (!done) {
        if (!in_section)
            fprintf(out, "[%s]\n", section);
        fprintf(out, "%s=%s\n", key, value);
    }
    if (in)
        fclose(in);
    fclose(out);
    rename(tmp, path);
}

/* The caller's marshaller frees the returned string. */
char *GetDeviceName(void)
{
    char name[512] = "";
    config_read("General", "DeviceName", name, sizeof name);
    return strdup(name);
}

/* Runs the command line through the shell, waiting up to sec seconds; true when it ran and exited 0. */
int RunHiddenAndWait(const char *cmd, int sec)
{
    pid_t pid = fork();
    int status;
    time_t end = time(NULL) + sec;

    if (pid < 0)
        return 0;
    if (pid == 0) {
        execl("/bin/sh", "sh", "-c", cmd, (char *)NULL);
        _exit(127);
    }
    while (waitpid(pid, &status, WNOHANG) == 0) {
        if (time(NULL) >= end) {
            kill(pid, SIGKILL);
            waitpid(pid, &status, 0);
            return 0;
        }
        usleep(20000);
    }
    return WIFEXITED(status) && WEXITSTATUS(status) == 0;
}
